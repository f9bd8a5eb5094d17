namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    /// <summary>
    /// One heater TIS of the test: the aftertreatment (leg) and the heater relay it tests, whether
    /// the ECM supports it, and the tokens and operation it is run through.
    /// </summary>
    public class TestTisInformation
    {
        /// <summary>
        /// The aftertreatment (leg) of the heater.
        /// </summary>
        public int LegIndex { get; set; }

        /// <summary>
        /// The name of the heater relay (a TestString).
        /// </summary>
        internal TestString RelayName { get; set; }

        /// <summary>
        /// Whether the ECM supports the TIS; NotSupported until the precondition is checked.
        /// </summary>
        public DEFDoserSystemHeaterTestSupport Support { get; set; }

        /// <summary>
        /// The token that tells whether the ECM lets the TIS run (TestConstants.TestIsEnabled).
        /// </summary>
        public string FeatureActiveId { get; set; }

        /// <summary>
        /// The token of the TIS's status (a DEFDoserSystemHeaterTestStatus value).
        /// </summary>
        public string StatusId { get; set; }

        /// <summary>
        /// The token of the time (s) the heater relay is tested, as the ECM counts it.
        /// </summary>
        public string TimerId { get; set; }

        /// <summary>
        /// The token of the number of attempts the ECM made.
        /// </summary>
        public string NumberOfAttemptsId { get; set; }

        /// <summary>
        /// The token of the number of attempts the ECM allows.
        /// </summary>
        public string MaximumRetriesId { get; set; }

        /// <summary>
        /// The operation that starts and stops the TIS.
        /// </summary>
        public int OperationId { get; set; }
    }
}
