using System;
using System.Collections.Generic;
using Torlalor.INSITE.PrelubeControl;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Work;
using Torlalor.JALNOTEC.MessageLogger;
using ECMSERVICESAPILib;

namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// Interface for Feature Model
    /// </summary>
    public interface IFeatureModel
    {
        #region Properties

        /// <summary>
        /// Gets the communication protocol between the PC and the ECM.
        /// </summary>
        ConnectionTypesEnum ConnectionType { get; }

        /// <summary>
        /// Gets the current feature state.
        /// </summary>
        FeatureState CurrentFeatureState { get; }

        #endregion Properties

        #region Events

        /// <summary>
        /// Event raised when error occurs.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Event raised when error occurs in Start run operation.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        #endregion Events

        #region Methods

        /// <summary>
        /// Perform Functional Test operation for Prelube.
        /// </summary>
        void StartFeature();

        /// <summary>
        /// Stop Functional test.
        /// </summary>
        void StopFeature();

        /// <summary>
        /// Gets the parameter display data.
        /// </summary>
        /// <param name="parameterId">Parameter Id.</param>
        /// <returns>Parameter properties.</returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Gets the display value for token.
        /// </summary>
        /// <param name="tokenId">Token Id</param>
        /// <returns>Displayed token value.</returns>
        string GetDisplayValue(string tokenId);

        /// <summary>
        /// Event raised when the feature status is updated
        /// </summary>
        event EventHandler<FeatureStatusUpdatedEventArgs> FeatureStatusUpdated;

        /// <summary>
        /// Event raised when the feature lubrication status is updated
        /// </summary>
        event EventHandler<FeatureLubricationStatusUpdatedEventArgs> FeatureLubricationStatusUpdated;

        /// <summary>
        /// Event raised when a monitored value is updated
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Event handler for when feature stopped
        /// </summary>
        event EventHandler FeatureStopped;

        /// <summary>
        /// Method to check the enabled FeatureType
        /// </summary>
        FeatureType CheckFeatureType();

        /// <summary>
        /// Starts the prelube on the ECM and follows it.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops a running prelube on the ECM.
        /// </summary>
        void Stop();

        /// <summary>
        /// Lets go of the model's updates and services.
        /// </summary>
        void Release();

        /// <summary>
        /// Stops following the ECM.
        /// </summary>
        void StopUpdates();

        /// <summary>
        /// Event raised when the prelube operation fails.
        /// </summary>
        event RunOperationEventHandler RunOperation;

        /// <summary>
        /// Event raised when the lubrication status or the warning the ECM reports changes.
        /// </summary>
        event EventHandler<FeatureLubricationStatusUpdatedEventArgs> LubricationStatusUpdated;

        /// <summary>
        /// The values shown in the monitor grid, each with its row.
        /// </summary>
        Dictionary<IActiveValue, int> GetActiveValues();

        /// <summary>
        /// Sets the lubrication status as read from the ECM.
        /// </summary>
        /// <param name="value">The raw value read.</param>
        void SetLubricationStatus(object value);

        /// <summary>
        /// Whether the feedback of the running prelube is shown.
        /// </summary>
        bool IsFeedbackEnabled();

        #endregion
    }
}
