namespace Torlalor.INSITE.AFTSCRMaintenance
{
    /// <summary>
    /// Class ids of the COM objects created through the INSITE Kernel.
    /// </summary>
    /// <version>1.0.0</version>
    public static class Clsids
    {
        //Represents the Con Man Worker's Class Id.
        public const string ConManWorker = "{052113AD-8285-4E41-83FA-66B61C7458DF}";
    }
}
