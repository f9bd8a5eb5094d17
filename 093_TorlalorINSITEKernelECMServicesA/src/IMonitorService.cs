/*
 * COM-visible contract for monitoring parameters on one connection. Callers add single parameters
 * or whole groups per ECU id, each with a sampling rate and trigger type, then start and stop
 * monitoring and receive results through four events. Entries can be removed one parameter at a
 * time, one group at a time, or as all of an ECU's groups at once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Monitors parameters of one connection.</summary>
    [ComVisible(true)]
    public interface IMonitorService
    {
        int Id { get; }

        bool IsActive { get; }

        IDataService DataService { get; }

        ILogger Logger { get; }

        ICustomTriggerManager CustomTriggerManager { get; }

        event EventHandler<DisplayValueUpdatedEventArgs> DisplayValueUpdated;

        event EventHandler<RawValueUpdatedEventArgs> RawValueUpdated;

        event EventHandler<MonitorParameterReceivedEventArgs> MonitorParameterReceived;

        event EventHandler<MonitorParameterReadCompleteEventArgs> MonitorParameterReadCompleted;

        IList<int> AddGroup(IParameterGroup groupForMonitoring, int ECUId, int samplingRate, TriggerType triggerType);

        void AddParameter(int parameterId, int ECUId, int samplingRate, TriggerType triggerType);

        void RemoveGroup(IParameterGroup monitoredParameters, int ECUId);

        void RemoveGroupForModule(int ECUId);

        void RemoveParameter(int parameterId, int ECUId);

        void StartMonitoring();

        void StopMonitoring();

        /// <summary>
        /// Takes a single rate for the whole service, unlike the per-entry rate passed to AddGroup
        /// and AddParameter.
        /// </summary>
        void SetSamplingRate(int samplingRate);
    }
}
