namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// Operation input argument
    /// </summary>
    internal enum OperationInputArgument
    {
        /// <summary>
        /// Implicit values: Start is 0 and Stop is 1; reordering swaps them.
        /// </summary>
        Start,
        Stop
    }
}
