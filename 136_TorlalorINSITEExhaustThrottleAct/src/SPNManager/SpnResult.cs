namespace Torlalor.SPNManager
{
    /// <summary>
    /// The value of an SPN (its number as text) in the raw data the ECM gave for it: the data's
    /// first bytes (at most byteCount, the data's own length when shorter), low byte first as
    /// J1939 orders them.
    /// </summary>
    public class SpnResult
    {
        public SpnResult(string spn, int byteCount, byte[] rawData)
        {
            ulong value = 0;
            for (int i = System.Math.Min(byteCount, rawData.Length) - 1; i >= 0; i--)
            {
                value = (value << 8) | rawData[i];
            }
            displayableValue = value;
        }

        public ulong displayableValue { get; }
    }
}
