namespace Torlalor.INSITE.CoolantThermostatActuatorTest
{
    /// <summary>
    /// Operation Input Arguments
    /// </summary>
    internal enum OperationInputArgument : int
    {
        /// <summary>
        /// Start Operation
        /// </summary>
        Start = 0,
        /// <summary>
        /// Stop Operation
        /// </summary>
        Stop = 1
    }
}
