using CONMANAPILib;
using CONMANEVENTSLib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlalor.INSITE.FAT
{
    /// <summary>
    /// Contract for the engine controller model used by the factory test: connection handling,
    /// parameter reads and writes, monitoring, logging and test configuration.
    /// </summary>
    public interface IFATModel
    {
        /// <summary>
        /// Occurs when [error occurred].
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Initializes the specified kernel.
        /// </summary>
        /// <param name="kernel">The kernel.</param>
        /// <param name="shell">The shell.</param>
        void Initialize(object kernel, object shell);

        /// <summary>
        /// Read Parameter
        /// </summary>
        /// <param name="paramterID">The paramaterID</param>
        /// <param name="isReadSuccessful">if true then reading parameter is successful false otherwise</param>
        /// <returns>Parameter Value</returns>
        string ReadParameter(int paramterID, out bool isReadSuccessful);

        /// <summary>
        /// Sets the connection the model uses for later parameter reads and writes on the
        /// production connection.
        /// </summary>
        void SetConnectionId(int connectionId);
        /// <summary>
        /// Returns true when free disk space is low; the view offers a pop-up for communication
        /// loss or low disk space.
        /// </summary>
        bool CheckForLowDiskSpace();
        bool CheckConnection();

        /// <summary>
        /// Closes only the production connection; the engineering connection has its own disconnect
        /// method.
        /// </summary>
        void DisconnectProductionConnection();

        /// <summary>
        /// Establish Connection with the engineering tunnel.
        /// </summary>
        /// <param name="CBFfileName">The cBFfile name.</param>
        /// <returns>if true then connected successfully</returns>
        bool EstablishEngineeringConnection(string CBFfileName);

        /// <summary>
        /// Configures the parameters for monitoring
        /// </summary>
        /// <param name="logParameters">The parameters to be Monitored</param>
        void AddParametersToMonitor(List<string>logParameters, int LogRate);

        /// <summary>
        /// Removes the monitored parameters from Monitor.
        /// </summary>
        void RemoveParametersFromMonitor();

        /// <summary>
        /// Writes the header of the log before values are logged.
        /// </summary>
        void SetLogHeader();

        /// <summary>
        /// Gets/sets the ConfigFileVersion
        /// </summary>
        string ConfigFileVersion
        {
            // Holds the version string of the loaded configuration file.
            get;
            set;
        }

        /// <summary>
        /// Gets EnggParameterNames
        /// </summary>
        Dictionary<int, string> EnggParameterNames
        {
            // Read-only map from parameter ID to engineering parameter name.
            get;
        }

        /// <summary>
        /// This method returns the Parameter ID corresponding to the parameter Name
        /// </summary>
        /// <param name="parameterName"> The Name of the parameter</param>
        /// <returns> The corresponding Parameter ID for the supplied paramete Name</returns>
        int GetParameterID(string parameterName);

        /// <summary>
        /// This method returns the string name of the parameter provided corresponding to the paramter ID
        /// </summary>
        /// <param name="parameterId">The parameter ID</param>
        /// <returns>The name of the parameter</returns>
        string GetParameterName(int parameterId);

        /// <summary>
        /// To Check if the ECM is connected or not
        /// </summary>
        /// <returns> True if the ECM is connected, false otherwise</returns>
        bool isECMConnected();

        /// <summary>
        /// Raised when monitored values are updated.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Write value a parameter to ECM.
        /// and also allows to configure a parameter as fast speed parmeter.
        /// </summary>
        /// <param name="paramterID">The paramaterID</param>
        /// <param name="value">value to be written to the ECM</param>
        /// <returns>True if the value is written suceessfully, else false</returns>
        bool WriteArrayParameter(int paramterID, object value);

        /// <summary>
        /// Write value a parameter to ECM.
        /// and also allows to configure a parameter as fast speed parmeter.
        /// </summary>
        /// <param name="paramterID">The paramaterID</param>
        /// <param name="value">value to be written to the ECM</param>
        /// <returns>True if the value is written suceessfully, else false</returns>
        bool WriteParameter(int paramterID, object value);

        /// <summary>
        /// Starts Monitoring.
        /// </summary>
        void StartLogging();

        /// <summary>
        /// Stops monitoring.
        /// </summary>
        void StopLogging();

        /// <summary>
        /// Gets the ToolInstance GUID.
        /// </summary>
        /// <returns> Tool Instance GUID in String Format</returns>
        string GetToolInstance();

        /// <summary>
        /// Returns the active fault codes; isReadSuccessful tells whether the list came from a
        /// successful read.
        /// </summary>
        List<int> ReadActiveFaults(out bool isReadSuccessful);

        /// <summary>
        /// Sets the product ID for the test run.
        /// </summary>
        void SetProductId(string productId);

        /// <summary>
        /// Takes per-stage settings keyed by stage name, each a map of setting name to value.
        /// </summary>
        void SetDepositeBurnParameters(Dictionary<string, Dictionary<string, string>> stageInfoList);

        /// <summary>
        /// Takes the pass and fail criteria as a map of name to value.
        /// </summary>
        void SetPassFailCriteria(Dictionary<string, string> passFailInfo);

        void StartMonitoring();

        void StopMonitoring();

        /// <summary>
        /// Builds the mapping between parameter IDs and names used by GetParameterID and
        /// GetParameterName.
        /// </summary>
        void MapParameterIdWithName();
        string GetCalibrationVersion();
        /// <summary>
        /// True while the engineering connection opened by EstablishEngineeringConnection is up.
        /// </summary>
        bool IsEngineeringConnectionEstablished { get; }

        void DisconnectEngineeringConnection();
        /// <summary>
        /// Returns three arrays as out parameters, named for time, EONOx and SONOx, for the NOx
        /// stability check.
        /// </summary>
        void GetMatlabInputForNOXStability(out double[] t_local, out double[] EONOx_local, out double[] SONOx_local);
        /// <summary>
        /// Gets the logger.
        /// </summary>
        ILogger Logger { get; }
        /// <summary>
        /// Reads the calibration version over the production connection rather than the engineering
        /// one.
        /// </summary>
        string GetCalibrationVersionForProductionConnection();
        /// <summary>
        /// Reverts changes made to the controller.
        /// </summary>
        void RevertChanges();

        /// <summary>
        /// Get Parameter Display Info.
        /// </summary>
        /// <returns> Parameter Display Info</returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Sets Engine Data By Distance.
        /// </summary>
        string EngineDistance { set; }

        /// <summary>
        /// Get MatLab InputArray Of All Stages
        /// </summary>
        /// <returns>MatLab InputArray Of All Stages</returns>
        Dictionary<int, List<double>> MatlabInputArray { get; set; }

        /// <summary>
        /// Returns the active faults as a string, unlike ReadActiveFaults, which returns a list.
        /// </summary>
        string GetActiveFaults();

        /// <summary>
        /// Gets or sets the ECM Code.
        /// </summary>
        string ECMCode { get; set; }
        /// <summary>
        /// Releases the resources held by the model.
        /// </summary>
        void Cleanup();
        /// <summary>
        /// Path of the file that logged values are written to.
        /// </summary>
        string LogFilePath { get; }
    }
}
