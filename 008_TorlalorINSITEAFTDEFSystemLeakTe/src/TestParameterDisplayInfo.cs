namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    /// <summary>
    /// The values of one TIS that the monitor grid shows, as texts.
    /// </summary>
    public class TestParameterDisplayInfo
    {
        public int TISId { get; set; }

        /// <summary>
        /// The aftertreatment (leg) of the TIS.
        /// </summary>
        public string LegVal { get; set; }

        /// <summary>
        /// The dosing valve (doser) of the TIS.
        /// </summary>
        public string DosingVal { get; set; }

        public string DEFPressure { get; set; }

        /// <summary>
        /// The time (s) the primed system is held under pressure, as the ECM gives it.
        /// </summary>
        public string Timer { get; set; }

        /// <summary>
        /// The display text of the TIS's last status.
        /// </summary>
        public string Status { get; set; }
    }
}
