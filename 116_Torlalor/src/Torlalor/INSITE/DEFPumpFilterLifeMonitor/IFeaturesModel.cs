/*
 * Defines the model contract for the DEF pump filter life monitor. It exposes the supported
 * parameter IDs, starts monitoring, reads log arrays and parameter display info, runs an operation
 * that returns an int, and reports the connection type. Results and failures reach listeners
 * through update and error events.
 */
namespace Torlalor.INSITE.DEFPumpFilterLifeMonitor
{
    using ECMSERVICESAPILib;
    using System;
    using System.Collections.Generic;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;

    /// <summary>
    /// Interface for the DEF Pump Filter Life Monitor model layer.
    /// </summary>
    public interface IFeaturesModel
    {
        void SetMonitorGrid();

        List<int> SupportedParametersList { get; }

        void BeginMonitoring();

        IArray InternalReadLogArray(int parameterID);

        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        string GetDisplayValue(int tokenId);

        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Failures while running an operation come through this event with RunOperationEventArgs,
        /// apart from the general ErrorOccurred event.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        int ExecuteOperation();

        ConnectionTypesEnum ConnectionType { get; }
    }

    public enum FeatureError
    {
        None = 0,
        /// <summary>
        /// The failure codes have fixed numbers, so reordering the members does not change their
        /// values.
        /// </summary>
        FailedToReadParameterData = 48000, 
        FailedToReadFeatureStatusEnum = 48001
    }

    public enum RunOperationEventError
    {
        /// <summary>
        /// With no explicit values, StartOperationFailed is 0 and StopOperationFailed is 1.
        /// </summary>
        StartOperationFailed,
        StopOperationFailed
    }
}
