/*
 * An immutable pair of a parameter's display name and unit, built by GetParameterDisplayInfo; both
 * are empty strings when the lookup fails.
 */
namespace Torlalor.INSITE.VehicleRange
{
    public struct ParameterDisplayInfo
    {
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            this.displayName = displayName;
            this.displayUnits = displayUnits;
        }

        private string displayName;
        private string displayUnits;
        public string DisplayName
        {
            get { return displayName; }
        }
        public string DisplayUnits
        {
            get { return displayUnits; }
        }
    }
}
