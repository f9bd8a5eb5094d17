namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    /// <summary>
    /// One TIS of the test: the aftertreatment (leg) and dosing valve (doser) it tests, whether the
    /// ECM supports it, and the tokens and operation it is run through.
    /// </summary>
    public class TestTisInformation
    {
        /// <summary>
        /// The aftertreatment (leg) the TIS tests.
        /// </summary>
        public int LegIndex { get; set; }

        /// <summary>
        /// The dosing valve (doser) the TIS tests.
        /// </summary>
        public int DoserIndex { get; set; }

        /// <summary>
        /// Whether the ECM supports the TIS; NotSupported until the precondition is checked.
        /// </summary>
        public TestSupport Support { get; set; }

        /// <summary>
        /// The token that tells whether the ECM lets the TIS run (TestConstants.TestIsEnabled).
        /// </summary>
        public string FeatureActiveId { get; set; }

        /// <summary>
        /// The token of the TIS's status (a Status value).
        /// </summary>
        public string StatusId { get; set; }

        /// <summary>
        /// The token of the time (s) the primed system is held under pressure.
        /// </summary>
        public string TimerId { get; set; }

        /// <summary>
        /// The token of the DEF pressure.
        /// </summary>
        public string DEFPressureId { get; set; }

        /// <summary>
        /// The operation that starts and stops the TIS.
        /// </summary>
        public int OperationId { get; set; }
    }
}
