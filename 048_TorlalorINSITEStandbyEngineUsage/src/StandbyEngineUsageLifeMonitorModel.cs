/*
 * Reads the standby-engine feature's data from the ECM into ECMParameterMap, keyed by parameter
 * id, and formats it for the page and for printing. Init clears the map, stores the incident log
 * from ReadIncidents and one entry per id in Values from Read, sets MonitorStatus from whether any
 * entry is unread, then raises its events for the presenter. Both readers find the ECU through
 * GetECU on the helper's ConnectionId and ModuleId, and pass exceptions to HandleException.
 * StopDataAcquisition and Unload only change the status text and empty the map.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.InterpretationService;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.StandbyEngineUsageLifeMonitor
{
    /// <summary>
    /// Feature model: the monitoring state, total faults and fault-source snapshot read from the
    /// ECM, and its log of the last 5 standby-engine incidents (array 0x0048, a record: ECM real
    /// time (s since 1970 UTC), engine hours (s); a record with no real time holds no incident).
    /// </summary>
    [ProgId("Torlalor.StandbyEngineUsageLifeMonitorModel.1")]
    [Guid("3B6E0D48-5A21-4C7F-9E13-0480A2C4D6F1")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class StandbyEngineUsageLifeMonitorModel : ECMPropertyPageHelper, ISpecial_FeaturesModel
    {
        /// <summary>
        /// Together these require the log to hold at least 10 elements: record i's real time sits
        /// at index 2i and its engine seconds at 2i+1.
        /// </summary>
        private const int IncidentCount = 5;
        private const int IncidentRecordLength = 2;

        /// <summary>
        /// The single-valued parameters that Read handles; the incident log is left out because
        /// ReadIncidents reads it as an array.
        /// </summary>
        private static readonly EControllerParameters[] Values =
        {
            EControllerParameters.cpStandbyEngineUsageMonitoring,
            EControllerParameters.cpStandbyEngineTotalFaults,
            EControllerParameters.cpFaultSourceSnapshotData
        };

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler<ModelArgs> UnitOfMeasureChanged;

        public event EventHandler<ErrorOccurredEventArgs> Errored;

        public string MonitorStatus { get; private set; }

        public Dictionary<int, ControllerParameter> ECMParameterMap { get; } = new Dictionary<int, ControllerParameter>();

        /// <summary>
        /// Reads the feature's data from the ECM (the incidents first, so that the values
        /// written after them keep their rows) and has the page shown again.
        /// </summary>
        public void Init(object kernel, string connectionId)
        {
            // Clearing first means a repeated Init keeps no entry from an earlier read.
            ECMParameterMap.Clear();
            ECMParameterMap[(int)EControllerParameters.cpLast5StandbyEngineIncidents] = new ControllerParameter
            {
                Id = (int)EControllerParameters.cpLast5StandbyEngineIncidents,
                DisplayInfo = ReadIncidents()
            };
            foreach (EControllerParameters parameter in Values)
            {
                ECMParameterMap[(int)parameter] = new ControllerParameter { Id = (int)parameter, DisplayInfo = Read((int)parameter) };
            }
            // An entry counts as unread when its DisplayInfo is null (the incident log failed) or
            // its value is still "--" (Read failed), so one failure out of four switches the
            // status to the FailedToRead text.
            MonitorStatus = Resources.ResourceManager.GetString(ECMParameterMap.Values.Any(IsUnread) ? "FailedToRead" : "DataRead");
            if (ECMParameterMap.Values.Any(IsUnread))
            {
                // The status text itself goes out as the error object.
                Errored?.Invoke(this, new ErrorOccurredEventArgs(MonitorStatus));
            }
            // Both notifications go out on success and failure alike, after MonitorStatus and the
            // map are set, so handlers see the finished read.
            UnitOfMeasureChanged?.Invoke(this, new ModelArgs());
            MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs());
        }

        public void StopDataAcquisition()
        {
            MonitorStatus = Resources.ResourceManager.GetString("Stopped");
        }

        public void Unload()
        {
            StopDataAcquisition();
            // After this both print methods return empty data until Init runs again.
            ECMParameterMap.Clear();
        }

        /// <summary>
        /// A line a value: the parameter's name, then its value.
        /// </summary>
        public List<string> GetToolPrintData(int moduleId)
        {
            // Entries with null DisplayInfo are skipped, and newlines become spaces so the ten
            // incident lines print as one line; moduleId is not used.
            return ECMParameterMap.Values.Select(parameter => parameter.DisplayInfo as ParameterDisplayInfo)
                .Where(info => info != null)
                .Select(info => info.DisplayName + ": " + info.DisplayValue.Replace('\n', ' ')).ToList();
        }

        public string GetTextPrintData(int moduleId)
        {
            return string.Join(Environment.NewLine, GetToolPrintData(moduleId));
        }

        private static bool IsUnread(ControllerParameter parameter)
        {
            ParameterDisplayInfo info = parameter.DisplayInfo as ParameterDisplayInfo;
            return info == null || info.DisplayValue == "--";
        }

        /// <summary>
        /// The parameter's name from the metadata and its value from the ECM; "--" when unread.
        /// </summary>
        private ParameterDisplayInfo Read(int id)
        {
            // The defaults stay when a step fails: cpStandbyEngineTotalFaults, for example, keeps
            // the name "4718850" and the value "--" if the metadata lookup throws.
            ParameterDisplayInfo info = new ParameterDisplayInfo { DisplayName = id.ToString(CultureInfo.InvariantCulture), DisplayValue = "--", Unit = string.Empty };
            try
            {
                // If GetECU finds no ECU, using its null result throws here and the catch below
                // keeps the defaults.
                info.DisplayName = ECMServices.MetadataServices.GetParameterDisplayNameInEnglish(id, GetECU().ECUType);
                IParameter parameter = Services.ReadParameter(id);
                // Any status but NoError leaves "--", which IsUnread treats as a failure.
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    info.DisplayValue = parameter.DisplayValue;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            return info;
        }

        /// <summary>
        /// The incidents' ECM real times (UTC), then their engine hours (h), a line each; null
        /// when the log cannot be read.
        /// </summary>
        private ParameterDisplayInfo ReadIncidents()
        {
            try
            {
                IConnection connection = ECMServices.Connections.Get(ConnectionId);
                IReader reader = ((ICommunicationServices)ECMServices.CommunicationServices).Connector.GetReader(ConnectionId);
                IParameterValue log = reader.GetArrayValue((int)EControllerParameters.cpLast5StandbyEngineIncidents, GetECU().SourceAddress,
                    Torlalor.INSITE.Kernel.DataServices.ParameterFactory.GetProtocol(connection));
                List<IParameterValue> elements = new List<IParameterValue>(log.ValueAsCollection());
                // A failed read or a log shorter than 10 elements gives null, which marks the
                // entry unread.
                if (log.ReadStatus != ECMServicesErrorCodes.NoError || elements.Count < IncidentCount * IncidentRecordLength)
                {
                    return null;
                }
                string[] times = new string[IncidentCount];
                string[] hours = new string[IncidentCount];
                for (int incident = 0; incident < IncidentCount; incident++)
                {
                    // For incident 2 the time is element 4 and the engine seconds element 5; a
                    // time of 86400 shows as 1970-01-02 00:00:00, and 7200 s as 2.0.
                    uint time = elements[incident * IncidentRecordLength].ValueAs<uint>();
                    times[incident] = time == 0 ? "--" : DateTimeOffset.FromUnixTimeSeconds(time).UtcDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    // A zero time marks an empty record, so its hours show "--" as well, whatever
                    // element 2i+1 holds.
                    hours[incident] = time == 0 ? "--" : (elements[incident * IncidentRecordLength + 1].ValueAs<uint>() / 3600.0).ToString("0.0", CultureInfo.InvariantCulture);
                }
                // The value has ten lines: the five times first, then the five hour figures in the
                // same incident order.
                return new ParameterDisplayInfo
                {
                    DisplayName = "Last 5 Standby Engine Incidents",
                    DisplayValue = string.Join("\n", times.Concat(hours)),
                    Unit = string.Empty
                };
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return null;
            }
        }

        /// <summary>
        /// The ECU the feature works on, on its connection.
        /// </summary>
        private IECU GetECU()
        {
            // Searches the connection's systems in order and returns the first ECU found for
            // ModuleId, or null when no system has one.
            foreach (ISystem system in ECMServices.Connections.Get(ConnectionId).Systems)
            {
                IECU ecu = system.GetECU(ModuleId);
                if (ecu != null)
                {
                    return ecu;
                }
            }
            return null;
        }
    }
}
