namespace Torlalor.JALNOTEC.AftertreatmentTemperatureSensorTest
{
    /// <summary>
    /// Enumerator to indicate the input operation argument 
    /// </summary>
    internal enum OperationInputArgument
    {
        /// <summary>
        /// Stop is implicitly 1, one more than Start.
        /// </summary>
        Start = 0,
        Stop
    }
}
