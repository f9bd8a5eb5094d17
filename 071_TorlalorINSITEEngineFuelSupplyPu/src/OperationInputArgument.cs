namespace Torlalor.INSITE.EngineFuelSupplyPumpOverrideTest
{
    /// <summary>
    /// Identifies SequenceActions to be invoked
    /// </summary>
    internal enum OperationInputArgument
    {
        /// <summary>
        /// Start operation of the test
        /// </summary>
        Start = 0,

        /// <summary>
        /// Stop operation of the test
        /// </summary>
        Stop = 1
    }
}
