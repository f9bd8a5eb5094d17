using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.NOxControlDiagnosticHistory
{
    /// <summary>
    /// Feature model: reads the ECM's three NOx control diagnostic event logs (SCR catalyst, DEF
    /// quality sensor, DEF tank manager errors) through the kernel, on the connection and ECU that
    /// SetKernel gives it.
    /// </summary>
    [ProgId("Torlalor.NOxControlDiagnosticHistoryModel.1")]
    [Guid("818E6C46-CFC9-4F0A-BC1C-019D44BAB708")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeaturesModel : ECMPropertyPageHelper, IFeaturesModel
    {
        #region Constants

        /// <summary>
        /// The event logs: the ECM's array 0x0028 (the part names no id, so it takes the part's
        /// own), a table of four columns (occurrence count, duration, total engine hours, active
        /// time) holding the SCR catalyst log's records, then the DEF quality sensor log's, then
        /// the DEF tank manager log's.
        /// </summary>
        private const int EventLogArrayId = 0x0028;

        private const int RecordLength = 4;

        /// <summary>
        /// The records of one log; a record with no occurrences holds no event.
        /// </summary>
        private const int RecordsPerLog = 2;

        private const int SelectiveCatalystLog = 0;

        private const int QualitySensorLog = 1;

        private const int TankManagerLog = 2;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the ECM's data cannot be read.
        /// </summary>
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        #endregion

        #region Constructor

        /// <summary>
        /// Parameterless constructor so the class can be created through COM by its ProgId.
        /// </summary>
        public FeaturesModel()
        {
        }

        #endregion

        #region IFeaturesModel Members

        public ICollection<FeatureLogParameters> InternalReadSelectiveCatalystErrorEventArray()
        {
            return ReadEventLog(SelectiveCatalystLog);
        }

        public ICollection<FeatureLogParameters> InternalReadDiselExhaustFluidQualitySensorErrorEventArray()
        {
            return ReadEventLog(QualitySensorLog);
        }

        public ICollection<FeatureLogParameters> InternalReadDiselExhaustFluidTankManagerErrorEventArray()
        {
            return ReadEventLog(TankManagerLog);
        }

        /// <summary>
        /// The kernel, connection and ECU the reads go to, as the host gives a helper.
        /// </summary>
        public void SetKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID)
        {
            ((IECMPropertyPageHelper)this).SetKernel(registryPath, kernel, bstrConnetionId, ModuleID);
        }

        /// <summary>
        /// The parameter's raw value as the ECM gives it; empty when it cannot be read.
        /// </summary>
        public string GetParameterRawValue(int parameterId)
        {
            try
            {
                return Convert.ToString(Services.ReadParameter(parameterId).RawValue, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                OnErrorOccurred(FeatureError.FailedToReadParameterData);
                return string.Empty;
            }
        }

        public bool IsTISSupported(int tisId)
        {
            return Services != null && Services.IsTISSupported(tisId);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The events of one log, in the ECM's order; a log that cannot be read raises
        /// ErrorOccurred and gives none.
        /// </summary>
        private ICollection<FeatureLogParameters> ReadEventLog(int log)
        {
            List<FeatureLogParameters> events = new List<FeatureLogParameters>();
            try
            {
                IConnection connection = ECMServices.Connections.Get(ConnectionId);
                IReader reader = ((ICommunicationServices)ECMServices.CommunicationServices).Connector.GetReader(ConnectionId);
                IParameterValue table = reader.GetArrayValue(EventLogArrayId, GetECU(connection).SourceAddress,
                    Torlalor.INSITE.Kernel.DataServices.ParameterFactory.GetProtocol(connection));
                List<IParameterValue> elements = new List<IParameterValue>(table.ValueAsCollection());
                int first = log * RecordsPerLog * RecordLength;
                if (table.ReadStatus != ECMServicesErrorCodes.NoError || elements.Count < first + RecordsPerLog * RecordLength)
                {
                    OnErrorOccurred(FeatureError.FailedToReadParameterData);
                    return events;
                }
                for (int index = first; index < first + RecordsPerLog * RecordLength; index += RecordLength)
                {
                    FeatureLogParameters record = new FeatureLogParameters
                    {
                        OccurrenceCount = elements[index].ValueAs<uint>(),
                        Duration = elements[index + 1].ValueAs<uint>(),
                        TotalEngineHour = elements[index + 2].ValueAs<uint>(),
                        ActiveTime = elements[index + 3].ValueAs<uint>()
                    };
                    if (record.OccurrenceCount > 0)
                    {
                        events.Add(record);
                    }
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
                OnErrorOccurred(FeatureError.FailedToReadParameterData);
            }
            return events;
        }

        /// <summary>
        /// The ECU the feature works on, on its connection.
        /// </summary>
        private IECU GetECU(IConnection connection)
        {
            foreach (ISystem system in connection.Systems)
            {
                IECU ecu = system.GetECU(ModuleId);
                if (ecu != null)
                {
                    return ecu;
                }
            }
            return null;
        }

        private void OnErrorOccurred(FeatureError error)
        {
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs((int)error));
        }

        #endregion
    }
}
