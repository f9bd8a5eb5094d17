using System;
using System.Collections.Generic;
using System.Globalization;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.StopStartActiveInhibitsMonitor
{
    /// <summary>
    /// The piece of <see cref="FeatureModel"/> that the part names and does not hold: the
    /// parameters the monitor shows, the services it is given and the ECM reads.
    /// </summary>
    public partial class FeatureModel
    {
        /// <summary>
        /// The monitored parameters (vehicle speed, battery state of charge). The part names no
        /// ids: these take its range 0x0153nnnn.
        /// </summary>
        internal static readonly int[] MonitorParameters = { 0x01530101, 0x01530102 };

        /// <summary>
        /// The active inhibit reasons (engine temperature, driver door, battery low).
        /// </summary>
        internal static readonly int[] InhibitParameters = { 0x01530201, 0x01530202, 0x01530203 };

        private const int ExternalDeviceEnableParameter = 0x01530301;
        private const int ExternalDeviceLogArrayId = 0x0153;

        private static readonly int[] mArrCatalog = { 0x01530101, 0x01530102, 0x01530201, 0x01530202, 0x01530203 };
        private static readonly int[] mArrCatalogJ1939 = mArrCatalog;

        /// <summary>
        /// The services the model asks for by type, given by the helper.
        /// </summary>
        private FeatureModel FactoryBoss
        {
            get { return this; }
        }

        private object GetObject(Type type)
        {
            if (type == typeof(IECUDataService))
            {
                return GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
            }
            return ECMServices;
        }

        private string GetUnits(uint parameterId)
        {
            int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
            IParameterDefinition definition = ECMServices.MetadataServices.ParameterDefinitions.GetParameterDefinition(ecuType, (int)parameterId);
            return definition == null ? string.Empty : ECMServices.MetadataServices.GetUnitShortNameInEnglish(definition.UnitId);
        }

        private void DiagnosticError(Exception ex)
        {
            HandleException(ex);
        }

        /// <summary>
        /// Reads a parameter from the ECM; null (and FailedToReadParameterData raised) when it cannot.
        /// </summary>
        private IParameter Read(int id)
        {
            try
            {
                IParameter parameter = iIECUDataService.ReadParameter(id);
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            RaiseErrorOccurred(FeatureError.FailedToReadParameterData);
            return null;
        }

        /// <summary>
        /// Reads the external devices' log (array 0x0153: a record of two elements, the device and
        /// its number of resets); null when the ECM does not give it.
        /// </summary>
        private List<FeatureLogParameter> ReadLogArray()
        {
            try
            {
                IConnection connection = ECMServices.Connections.Get(ConnectionId);
                IReader reader = ((ICommunicationServices)ECMServices.CommunicationServices).Connector.GetReader(ConnectionId);
                IParameterValue log = reader.GetArrayValue(ExternalDeviceLogArrayId, connection.Systems[0].GetECU(ModuleId).SourceAddress, ParameterFactory.GetProtocol(connection));
                if (log.ReadStatus == ECMServicesErrorCodes.NoError)
                {
                    List<IParameterValue> elements = new List<IParameterValue>(log.ValueAsCollection());
                    List<FeatureLogParameter> records = new List<FeatureLogParameter>();
                    for (int index = 0; index + 1 < elements.Count; index += 2)
                    {
                        records.Add(new FeatureLogParameter
                        {
                            DevicesDisplayValue = Convert.ToString(elements[index].Value, CultureInfo.InvariantCulture),
                            CurrentStatusDisplayValue = Convert.ToString(elements[index + 1].Value, CultureInfo.InvariantCulture)
                        });
                    }
                    return records;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            RaiseErrorOccurred(FeatureError.FailedToReadParameterData);
            return null;
        }
    }
}
