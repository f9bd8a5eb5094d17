using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Container of monitor services, one per Add call. The ID of each service is the key for Get
    /// and Remove.
    /// </summary>
    [ComVisible(true)]
    [Guid("0111C7C5-8236-4470-9A25-2FD03D2290AF")]
    public interface IMonitorServices
    {
        /// <overloads>
        /// Creates and adds a MonitorService to the connection represented by the connectionId.
        /// </overloads>
        /// <summary>
        /// Creates and adds a MonitorService to the connection represented by the connectionId.
        /// </summary>
        /// <param name="connectionId">
        /// Specifies the <see cref="ECUService"/> linked to the new MonitorService.
        /// </param>
        /// <returns>
        /// Returns the MonitorService that provides monitor services for the ECUService associated with
        /// this ECMController.
        /// </returns>
        IMonitorService Add(int connectionId);

        /// <summary>
        /// Creates and adds a MonitorService to the SAE BroadCast that monitors messages between 
        /// INSITE and ECU used by CM2350.
        /// </summary>
        /// <param name="connectionId">
        /// Specifies the ECUService linked to the new MonitorService.
        /// </param>
        /// <returns>
        /// Returns the MonitorService that monitors broadcast messages between the ECU and INSITE.
        /// </returns>
        /// <exception cref="ECMServicesException">
        /// ECUService represented by connectionId has not been added to the ECMController or 
        /// the current ECU does not support broadcast messages.
        /// </exception>
        IMonitorService AddBroadcastMonitorService(int connectionId);

        /// <summary>
        /// Removes the MonitorService from connection.
        /// </summary>
        /// <param name="monitorServiceId">
        /// Specifies the MonitorService to be removed.
        /// </param>
        /// <remarks>
        /// Effects:
        /// 1. MonitorService can no longer log parameters
        /// 2. MonitorEvents stop being raised.
        /// </remarks>
        void Remove(int monitorServiceId);

        /// <summary>
        /// Gets the specified monitor service instance.
        /// </summary>
        IMonitorService Get(int monitorServiceId);
    }
}
