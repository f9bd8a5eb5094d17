namespace Torlalor.INSITE.Kernel.ConnectionServicesPreGTIS45
{
    /// <summary>
    /// Family of a Torlalor ECM; Unknown until the ECM tells it.
    /// </summary>
    internal enum ECMType
    {
        Unknown,
        QST
    }

    internal static class VINExtensions
    {
        /// <summary>
        /// The check digit of a 17-character VIN (its ninth character, X for 10); -1 when there is
        /// none.
        /// </summary>
        public static int GetCheckDigitInVin(this string vin)
        {
            if (vin == null || vin.Length != 17) return -1;
            if (vin[8] == 'X') return 10;
            return char.IsDigit(vin[8]) ? vin[8] - '0' : -1;
        }
    }
}
