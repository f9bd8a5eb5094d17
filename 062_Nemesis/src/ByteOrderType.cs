namespace Nemesis
{
    //
    // Summary:
    //     Enumerables that determine the type of byte sequence.
    public enum ByteOrderType
    {
        //
        // Summary:
        //     Not specified
        None,
        //
        // Summary:
        //     Used in a byte sequence where the most significant byte is in the first bit.
        MSB,
        //
        // Summary:
        //     Used in a byte sequence where the least significant byte is in the first bit.
        LSB
    }
}
