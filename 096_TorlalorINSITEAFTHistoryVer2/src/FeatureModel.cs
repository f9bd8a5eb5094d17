using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.AFTHistoryVer2
{
    /// <summary>
    /// Feature model: reads the ECM's system cleaning log (array 0x0096) through the kernel, on
    /// the connection and ECU that setKernel gives it.
    /// </summary>
    [ProgId("Torlalor.AFTHistoryVer2Model.1")]
    [Guid("6C1B0F3E-5D0A-4E43-9A6D-0960A2F11B21")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeatureModel : ECMPropertyPageHelper, IFeatureModel
    {
        /// <summary>
        /// The system cleaning log: the ECM's array 0x0096 (the part names no id, so it takes the
        /// part's own), a table of eight columns a record: ECM run time, ECM real time, start and
        /// end soot load, then the maximum conditions (DOC intake, DOC outlet and SCR intake
        /// temperatures, differential pressure). A record with no run time holds no log.
        /// </summary>
        private const int LogArrayId = 0x0096;

        private const int RecordLength = 8;

        public event EventHandler<FeatureErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Parameterless constructor so the class can be created through COM by its ProgId.
        /// </summary>
        public FeatureModel()
        {
        }

        public ICollection<FeatureParameters> InternalReadLogArray()
        {
            List<FeatureParameters> logs = ReadLogs();
            logs.RemoveAll(log => log.ECMRunTime == 0);
            return logs;
        }

        /// <summary>
        /// The log chosen by index (among the logs InternalReadLogArray gives); none when there is
        /// no such log.
        /// </summary>
        public ICollection<FeatureParameters> InternalReadLogStruct(int SelectedParameterIndex)
        {
            List<FeatureParameters> logs = new List<FeatureParameters>(InternalReadLogArray());
            return SelectedParameterIndex >= 0 && SelectedParameterIndex < logs.Count
                ? new List<FeatureParameters> { logs[SelectedParameterIndex] } : new List<FeatureParameters>();
        }

        /// <summary>
        /// The parameter's display name from the metadata.
        /// </summary>
        public string GetParameterDisplayInfo(int parameterId)
        {
            IConnection connection = ECMServices.Connections.Get(ConnectionId);
            return ECMServices.MetadataServices.GetParameterDisplayNameInEnglish(parameterId, GetECU(connection).ECUType);
        }

        public void setKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID)
        {
            ((IECMPropertyPageHelper)this).SetKernel(registryPath, kernel, bstrConnetionId, ModuleID);
        }

        /// <summary>
        /// Every record of the log in the ECM's order; a log that cannot be read raises
        /// ErrorOccurred and gives none.
        /// </summary>
        private List<FeatureParameters> ReadLogs()
        {
            List<FeatureParameters> logs = new List<FeatureParameters>();
            try
            {
                IConnection connection = ECMServices.Connections.Get(ConnectionId);
                IReader reader = ((ICommunicationServices)ECMServices.CommunicationServices).Connector.GetReader(ConnectionId);
                IParameterValue table = reader.GetArrayValue(LogArrayId, GetECU(connection).SourceAddress,
                    Torlalor.INSITE.Kernel.DataServices.ParameterFactory.GetProtocol(connection));
                List<IParameterValue> e = new List<IParameterValue>(table.ValueAsCollection());
                if (table.ReadStatus != ECMServicesErrorCodes.NoError || e.Count == 0 || e.Count % RecordLength != 0)
                {
                    ErrorOccurred?.Invoke(this, new FeatureErrorOccurredEventArgs(FeatureError.FailedToReadParameterData));
                    return logs;
                }
                for (int i = 0; i < e.Count; i += RecordLength)
                {
                    logs.Add(new FeatureParameters
                    {
                        ECMRunTime = e[i].ValueAs<uint>(),
                        ECMRealTime = e[i + 1].ValueAs<uint>(),
                        StartSootLoadLevel = e[i + 2].ValueAs<int>(),
                        EndSootLoadLevel = e[i + 3].ValueAs<int>(),
                        SDOCIT = e[i + 4].ValueAs<int>(),
                        MaxDieselOxidationOutletTemp = e[i + 5].ValueAs<int>(),
                        MaxSCRIntakeTemp = e[i + 6].ValueAs<int>(),
                        MaxSystemCleanDiffPressure = e[i + 7].ValueAs<int>()
                    });
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
                ErrorOccurred?.Invoke(this, new FeatureErrorOccurredEventArgs(FeatureError.FailedToReadParameterData));
            }
            return logs;
        }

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
    }
}
