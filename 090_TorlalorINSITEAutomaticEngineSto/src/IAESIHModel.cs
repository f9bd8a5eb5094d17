#region NameSpace
using CNLHelp;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System;
using System.Collections.Generic;
#endregion

namespace Torlalor.INSITE.AutomaticEngineStopInhibitHistory
{
    #region Interface AESIH Model
    /// <summary>
    /// Interface for the Automatic Engine Stop Inhibit History model.
    /// </summary>
    public interface IAESIHModel
    {
        /// <summary>
        /// Event raised when an error occurs.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Event raised when an error occurs in an operation.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Event raised when monitored values are updated.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Returns the display information for the specified parameter id.
        /// </summary>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// List of short time parameters.
        /// </summary>
        List<int> SupportedTimeParametersList { get; }

        /// <summary>
        /// List of engine parameters.
        /// </summary>
        List<int> SupportedEngineParametersList { get; }

        /// <summary>
        /// List of automatic engine stop parameters.
        /// </summary>
        List<int> SupportedAutoParametersList { get; }

        /// <summary>
        /// List of automatic engine stop long time parameters.
        /// </summary>
        List<int> SupportedAutoLongParametersList { get; }

        /// <summary>
        /// List of monitor parameters.
        /// </summary>
        List<int> SupportedMoniotorParametersList { get; }

        /// <summary>
        /// Reads the external device parameter data.
        /// </summary>
        List<AESIHLogParameter> InternalReadExternalDeviceLogArray();

        /// <summary>
        /// Returns the display string for the token id.
        /// </summary>
        string GetDisplayValue(string tokenId);

        /// <summary>
        /// Checks whether the external device parameter is enabled.
        /// </summary>
        bool CheckExternalDeviceParameterEnable();

        /// <summary>
        /// Returns the engine speed.
        /// </summary>
        int GetEngineSpeed();

        /// <summary>
        /// Checks the response.
        /// </summary>
        int CheckResponse();

        /// <summary>
        /// Checks whether the connection is a simulator connection.
        /// </summary>
        bool IsSimulatorConnection();

        /// <summary>
        /// Starts monitoring.
        /// </summary>
        void BeginMonitoring();

        /// <summary>
        /// Checks whether TIS is supported.
        /// </summary>
        bool IsTISSupported(int lTisId);

        /// <summary>
        /// Runs the ECM's service reset of the automatic engine stop history; true when the ECM
        /// took it.
        /// </summary>
        bool RunServiceReset();
    }
    #endregion
}
