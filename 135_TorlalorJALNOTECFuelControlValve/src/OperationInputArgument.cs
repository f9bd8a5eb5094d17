namespace Torlalor.JALNOTEC.FuelControlValveTest
{
    /// <summary>
    /// Enumeration of available operation arguments
    /// </summary>
    internal enum OperationInputArgument
    {
        /// <summary>
        /// Start operation
        /// </summary>
        Start,

        /// <summary>
        /// Stop operation
        /// </summary>
        Stop
    }
}
