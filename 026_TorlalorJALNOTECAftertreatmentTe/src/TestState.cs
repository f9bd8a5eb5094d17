namespace Torlalor.JALNOTEC.AftertreatmentTemperatureSensorTest
{
    /// <summary>
    ///  Enumeration class containing the various states the Test can be in
    /// </summary>
    /// <remarks>
    /// A Test will exist in one of the following states at any given time:
    /// <para>- Initialize, Precondition, Running, Stopped, OperationFailed, InvalidAppState, InvalidArg</para>
    /// </remarks>
    public enum TestState
    {
        /// <summary>
        /// The values run from 0 through 6 in declaration order. Reordering the members changes the
        /// numeric value of each state.
        /// </summary>
        Initialize = 0,
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        InvalidAppState,
        InvalidArg
    }
}
