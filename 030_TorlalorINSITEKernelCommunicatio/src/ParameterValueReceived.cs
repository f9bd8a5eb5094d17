using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// Hands a monitored parameter's value, received from a broadcast, to the monitor.
    /// </summary>
    public delegate void ParameterValueReceived(string parameter, IParameterValue value);
}
