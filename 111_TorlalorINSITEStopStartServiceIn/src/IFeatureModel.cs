using System;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Errors;
using ECMSERVICESAPILib;

namespace Torlalor.INSITE.StopStartServiceInhibit
{
    /// <summary>
    /// Contract the presenter uses to drive the feature and to receive errors and monitor updates.
    /// </summary>
    public interface IFeatureModel
    {
        /// <summary>
        /// Raises the error occurred event.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Raises the error when start or stop operation failed.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// This gets the current feature state.
        /// </summary>
        FeatureState CurrentFeatureState { get; }

        /// <summary>
        /// This will start the feature.
        /// </summary>
        FeatureState StartFeature();

        /// <summary>
        /// This will stop the feature.
        /// </summary>
        FeatureState StopFeature();
        /// <summary>
        /// This returns the ConnectionType value of the ecm connection.
        /// </summary>
        ConnectionTypesEnum ConnectionType { get; }

        /// <summary>
        /// This gets the display info of a parameter.
        /// </summary>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Raised when a monitored parameter is updated.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Returns the monitored parameter value as text; the contract does not say which parameter
        /// it refers to.
        /// </summary>
        string UpdatedParameterValue();

    }
}
