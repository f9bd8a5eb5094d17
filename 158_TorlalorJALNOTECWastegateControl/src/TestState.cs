namespace Torlalor.JALNOTEC.WastegateControlValveOverrideTest
{
    /// <summary>
    /// Explicit numbers are the error codes; changing one changes the value any cast or stored code
    /// yields. None is implicitly 0, the default.
    /// </summary>
    public enum TestError
    {
        None,
        
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum = 48001,
        StopOperationFailed= 15047
        
    }

    /// <summary>
    /// States of complete test
    /// </summary>
    public enum TestState : int
    {
        /// <summary>
        /// Test has been initialized.
        /// </summary>
        Initialize = 0,

        /// <summary>
        /// Test is currently running.
        /// </summary>
        Running = 1,

        /// <summary>
        /// Test has been ran to completion and stopped.
        /// </summary>
        Stopped = 2,

        /// <summary>
        /// Test Operation is Failed
        /// </summary>
        OperationFailed = 3,

        /// <summary>
        /// Invalid App State
        /// </summary>
        InvalidAppState = 4
    }
}
