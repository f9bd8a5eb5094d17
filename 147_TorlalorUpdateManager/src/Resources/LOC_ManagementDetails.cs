namespace Torlalor.UpdateManager.Resources
{
    /// <summary>
    /// The WMI host, query and property that give the BIOS serial number.
    /// Hidden strings: each member gives a placeholder made from its name.
    /// </summary>
    public static class LOC_ManagementDetails
    {
        public static string fHHA38XOlw08kns5ns
        {
            get { return "#fHHA38XOlw08kns5ns"; }
        }

        public static string ANPZM60kyc14qyis5AT
        {
            get { return "#ANPZM60kyc14qyis5AT"; }
        }

        public static string WPHBmCbzNdDWfjXs8l8
        {
            get { return "#WPHBmCbzNdDWfjXs8l8"; }
        }
    }
}
