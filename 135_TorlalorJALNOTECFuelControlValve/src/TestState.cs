namespace Torlalor.JALNOTEC.FuelControlValveTest
{
    /// <summary>
    /// Test states
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Test has just been initialized.
        /// </summary>
        Initialize,

        /// <summary>
        /// Test has started the precondition.
        /// </summary>
        Precondition,

        /// <summary>
        /// Test is in active running state.
        /// </summary>
        Running,

        /// <summary>
        /// Test was stopped somehow, either by error or by user.
        /// </summary>
        Stopped,

        /// <summary>
        /// Test operation failed.
        /// </summary>
        OperationFailed,

        /// <summary>
        /// Application is in an invalid state.
        /// </summary>
        InvalidAppState,

        /// <summary>
        /// Invalid Argument is set
        /// </summary>
        InvalidArg
    }
}
