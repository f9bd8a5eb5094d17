namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    #region Enumerations

    /// <summary>
    /// Enum to provide State Types
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Members take values 0 up to 5 in this order, so reordering them changes any stored or
        /// compared numeric state.
        /// </summary>
        Initialize,
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        SampleState
    }

    /// <summary>
    /// Enum to provide run operation error types
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// The values are 0 and 1 in declaration order, so inserting a member changes the value of
        /// those below it.
        /// </summary>
        StartOperationFailed,
        StopOperationFailed
    }

    /// <summary>
    /// Enum to provide argument types
    /// </summary>
    enum OperationInputArgument
    {
        /// <summary>
        /// Start is 0 and Stop is 1; keep this order if the value itself is passed on.
        /// </summary>
        Start,
        Stop
    }

    #endregion
}
