namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
    /// <summary>
    /// Class Clsids.cs .
    /// </summary>
    public static class Clsids
    {
        /// <summary>
        /// Id for ECM 1ConMan Worker.
        /// </summary>
        public const string ConManWorker = "{052113AD-8285-4E41-83FA-66B61C7458DF}";
    }
}
