namespace Torlalor.JALNOTEC.ECMICT
{
    /// <summary>
    /// How a value was read from the ECM.
    /// </summary>
    public static class ResultStrings
    {
        public const string Success = "Success";

        public const string NotUsed = "Not Used";

        public const string NotSupported = "Not Supported";

        public const string NotAvailable = "Not Available";
    }
}
