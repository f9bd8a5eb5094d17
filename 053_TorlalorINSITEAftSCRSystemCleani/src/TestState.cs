namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// Progress of the test on the tool side, separate from the status the controller reports.
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Initialize the Test
        /// </summary>        
        Initialize,

        /// <summary>
        /// Checks the Test Precondition
        /// </summary>        
        Precondition,

        /// <summary>
        /// Start the Test
        /// </summary>
        Running,

        /// <summary>
        /// Stop the Test
        /// </summary>
        Stopped,

        /// <summary>
        /// operation to start the test failed
        /// </summary>
        OperationFailed,

        /// <summary>
        /// Monitors continual read parameters returned invalid ResponseCode indicating no data available etc. 
        /// </summary>
        InvlaidResponseCode,

        /// <summary>
        /// CurrentTestState when continual reads works fine.
        /// </summary>
        operationsucces
    }
}
