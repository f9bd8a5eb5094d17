namespace Torlalor.INSITE.KnockCountReset
{
    /// <summary>
    /// Constants used to describe the COM ID (class id) of dynamically loaded DLLs
    /// </summary>
    public static class Clsids
    {
        /// <summary>
        /// COM ID (class id) of the connection manager dynamically loadable library
        /// </summary>
        public const string ConManWorker = "{052113AD-8285-4E41-83FA-66B61C7458DF}";
    }
}
