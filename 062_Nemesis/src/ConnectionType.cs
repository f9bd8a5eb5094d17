namespace Nemesis
{
    //
    // Summary:
    //     Determines the connection type that will be used for the communication. ( E.g.
    //     CAN, Serial )
    public enum ConnectionType
    {
        //
        // Summary:
        //     While communicating with devices CAN bus should be used
        CAN,
        //
        // Summary:
        //     While communicating with devices Serial port should be used
        SERIAL
    }
}
