using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.StopStartActiveInhibitsMonitor
{
    /// <summary>
    /// Interface Model class for the feature
    /// Notifies the presenter whenever there is an error in operation
    /// Notifies the presenter whenver there is a monitored value update
    /// Completely decoupled from IFeatureView
    /// </summary>
    public interface IFeatureModel
    {
        /// <summary>
        /// ErrorOccurred reports feature errors, while ErrorOccurredInOperation reports start or
        /// stop failures of a run.
        /// </summary>
        event EventHandler<FeatureErrorOccurredEventArgs> ErrorOccurred;
        event EventHandler<FeatureRunOperationEventArgs> ErrorOccurredInOperation;

        FeatureParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        event EventHandler<FeatureMonitorUpdatedEventArgs> MonitorUpdated;

        void StartMonitoring();
        void StopMonitoring();
        /// <summary>
        /// The connection id and module id given here are used by the later parameter reads.
        /// </summary>
        void setKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID);
        string GetParameterRawValue(int parameterId);
        string GetParameterDisplayValue(int parameterId);
        bool CheckExternalDeviceParameterEnable();
        /// <summary>
        /// Returns the external device log entries that feed the external inhibits grid.
        /// </summary>
        List<FeatureLogParameter> InternalReadExternalDeviceLogArray();
        bool IsTISSupported(int lTisId);
    }
}
