namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// Feature states
    /// </summary>
    public enum FeatureState
    {
        /// <summary>
        /// Feature in "Precondition" state.
        /// </summary>
        Precondition = 0,

        /// <summary>
        /// Feature in "Running" state.
        /// </summary>
        Running = 1,

        /// <summary>
        /// Feature in "Stopped" state.
        /// </summary>
        Stopped = 2,

        /// <summary>
        /// Feature in "OperationFailed" state.
        /// </summary>
        OperationFailed = 3,

        /// <summary>
        /// Feature in "Failed" state.
        /// </summary>
        Failed = 4
    }
}
