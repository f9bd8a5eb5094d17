/*
 * Read-only display name and unit for one parameter, fixed by the constructor since both
 * properties have only getters.
 */
namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    public struct ParameterDisplayInfo
    {
        public ParameterDisplayInfo (string displayName, string displayUnits)
        {
            DisplayName = displayName;
            DisplayUnit = displayUnits;
        }

        public string DisplayName { get; }
        public string DisplayUnit { get;}
    }
}
