namespace CONMANEVENTSLib
{
    /// <summary>
    /// State of the connection manager's ECM connection, as its events hand it to the add-ins.
    /// </summary>
    public enum ConnectionStatusEnum
    {
        CONNECTION_DISCONNECTED,
        CONNECTION_CONNECTED
    }
}
