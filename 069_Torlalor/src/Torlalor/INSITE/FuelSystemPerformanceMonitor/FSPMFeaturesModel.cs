namespace Torlalor.INSITE.FuelSystemPerformanceMonitor
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Torlalor.INSITE.CNL.SpecialFeatures;
    using Torlalor.INSITE.Kernel.DataServices;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

    /// <summary>
    /// The fuel system performance monitor model: reads the engine information and the performance
    /// monitor parameters from the ECM (names and units from the metadata), resets the monitor's
    /// counters on the ECM and exports both grids to CSV files. Failures reach the presenter
    /// through ErrorOccurred.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Torlalor.FSPMModel.1")]
    [Guid("A77DC762-3FF2-432D-8E4C-6E3C330D3D5C")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FSPMFeaturesModel : ECMPropertyPageHelper, IFSPMFeaturesModel
    {
        /// <summary>
        /// The engine information: engine hours, distance and serial number (the part names no
        /// ids: these are in its range).
        /// </summary>
        private static readonly int[] EngineInformationParameterIds = { 0x00690001, 0x00690002, 0x00690003 };

        /// <summary>
        /// The performance monitor: the low and high rail pressure and fuel pump performance event
        /// counts and the maximum engine speed event.
        /// </summary>
        private static readonly int[] PerformanceMonitorParameterIds = { 0x00690101, 0x00690102, 0x00690103, 0x00690104 };

        /// <summary>
        /// The reset of the event counts and the maximum engine speed event (known to the ECM by
        /// the feature's name), which takes no argument.
        /// </summary>
        private const int ResetOperationId = 0x00690200;

        private const int NoResponse = -1;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public Dictionary<string, string> GetEngineInformationGridData()
        {
            return GridData(EngineInformationParameterIds);
        }

        public Dictionary<string, string> GetPerformanceMonitorGridData()
        {
            return GridData(PerformanceMonitorParameterIds);
        }

        /// <summary>
        /// Writes the engine information and the performance monitor, as read from the ECM now,
        /// each to its CSV file (a header line, then a line a parameter: name, value); a file
        /// that cannot be written raises ErrorOccurred.
        /// </summary>
        public bool Export(string EngineInformation, string performanceMonitor)
        {
            try
            {
                WriteCsv(EngineInformation, GetEngineInformationGridData());
                WriteCsv(performanceMonitor, GetPerformanceMonitorGridData());
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                HandleException(ex);
                RaiseErrorOccurred(FSPMFeatureError.FailedToSaveFile);
                return false;
            }
        }

        /// <summary>
        /// The parameter's value as the metadata shows it, with its unit; N/A when it cannot be
        /// read (reported).
        /// </summary>
        public string ReadParameter(int parameterID)
        {
            try
            {
                IParameter parameter = Services.ReadParameter(parameterID);
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    string unit = Metadata((metadata, ecuType) =>
                    {
                        IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, parameterID);
                        return definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId);
                    });
                    return (parameter.DisplayValue + " " + unit).Trim();
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            RaiseErrorOccurred(FSPMFeatureError.FailedToReadParameterData);
            return FSPMLocalizedStrings.GetString("NotAvailable");
        }

        /// <summary>
        /// The user's documents folder.
        /// </summary>
        public string GetCSVFileLocation()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        public bool IsTISSupported(int lTisId)
        {
            return Services != null && Services.IsTISSupported(lTisId);
        }

        public bool IsTISEnabled(int lTisId)
        {
            return Services != null && Services.IsTISEnabled(lTisId, ConnectionId, ModuleId);
        }

        public bool IsImageConnection()
        {
            return IsConnectionType(ConnectionType.Image);
        }

        public bool IsSimulatorConnection()
        {
            return IsConnectionType(ConnectionType.Simulator);
        }

        /// <summary>
        /// Runs the reset on the ECM.
        /// </summary>
        /// <returns>The ECM's exit code (0 when it reset the counters), or -1 when it could not be run.</returns>
        public int PerformReset()
        {
            try
            {
                IGroup outParams;
                return Services.ExecuteOperation(ResetOperationId, new ParameterValueGroup(), out outParams);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return NoResponse;
            }
        }

        /// <summary>
        /// A row a parameter: its display name, its value as ReadParameter gives it.
        /// </summary>
        private Dictionary<string, string> GridData(int[] parameterIds)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            foreach (int id in parameterIds)
            {
                string name = Metadata((metadata, ecuType) => metadata.GetParameterDisplayNameInEnglish(id, ecuType));
                data[string.IsNullOrEmpty(name) ? id.ToString(CultureInfo.InvariantCulture) : name] = ReadParameter(id);
            }
            return data;
        }

        /// <summary>
        /// A lookup in the metadata of the connected ECU; empty when it has none.
        /// </summary>
        private string Metadata(Func<IMetadataServices, int, string> lookup)
        {
            try
            {
                IConnection connection = ECMServices.Connections.Get(ConnectionId);
                IECU ecu = connection.Systems.Cast<ISystem>().Select(system => system.GetECU(ModuleId)).First(found => found != null);
                return lookup(ECMServices.MetadataServices, ecu.ECUType);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return string.Empty;
            }
        }

        private bool IsConnectionType(ConnectionType type)
        {
            IConnection connection = ECMServices == null ? null : ECMServices.Connections.Get(ConnectionId);
            return connection != null && connection.ConnectionType == type;
        }

        private static void WriteCsv(string file, Dictionary<string, string> data)
        {
            Func<string, string> field = text => "\"" + text.Replace("\"", "\"\"") + "\"";
            List<string> lines = new List<string> { field(FSPMLocalizedStrings.GetString("Parameter")) + "," + field(FSPMLocalizedStrings.GetString("Value")) };
            lines.AddRange(data.Select(row => field(row.Key) + "," + field(row.Value)));
            File.WriteAllLines(file, lines);
        }

        private void RaiseErrorOccurred(FSPMFeatureError error)
        {
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }
    }
}
