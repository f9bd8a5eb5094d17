/*
 * Holds the fixed texts the page shows for an operation's error; the model's OnOperationComplete
 * puts one, with the ECM's answer, into the RunOperationEventError it reports.
 */
namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    /// <summary>
    /// What the page says of an operation's error.
    /// </summary>
    internal static class TestErrorDescriptions
    {
        public const string ConnectToMaster = "Connect to the ECM to run the test.";

        public const string ResetECM = "The test could not be stopped: turn the keyswitch off and on to reset the ECM.";

        public const string ErrorMessage = "The heater command chosen is not valid.";

        /// <summary>
        /// Chosen when the ECM answers with the InvalidApplicationState code.
        /// </summary>
        public const string InvalidApplicationState = "The ECM's application state does not allow the test.";

        public const string LoadParameters = "The monitor parameters could not be loaded.";

        /// <summary>
        /// Chosen for any other answer that is not a success.
        /// </summary>
        public const string OperationFailed = "The ECM did not take the command.";
    }
}
