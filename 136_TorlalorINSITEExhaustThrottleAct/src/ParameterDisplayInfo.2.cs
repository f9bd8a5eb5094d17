/*
 * Display name, unit and current value text for one monitored parameter, as returned by
 * GetParameterDisplayInfo.
 */
namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    public class ParameterDisplayInfo
    {
        public string ValueText { get; set; }
        public string DisplayName { get; set; }
        public string Unit { get; set; }
    }
}
