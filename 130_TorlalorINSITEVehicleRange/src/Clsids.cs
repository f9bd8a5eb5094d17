namespace Torlalor.INSITE.VehicleRange
{
    /// <summary>
    /// The constants for this feature.
    /// </summary>
    public static class Clsids
    {
        /// <summary>
        /// Class ID for the ConMan Worker
        /// </summary>
        public const string ConManWorker = "{052113AD-8285-4E41-83FA-66B61C7458DF}";
    }
}
