namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    public static class ECMConstants
    {
        /// <summary>
        /// The shell's string tables an ECM's texts are looked up in (ECM.LookUpString).
        /// </summary>
        public enum StringTable
        {
            /// <summary>
            /// The texts of the error codes.
            /// </summary>
            Error
        }
    }
}
