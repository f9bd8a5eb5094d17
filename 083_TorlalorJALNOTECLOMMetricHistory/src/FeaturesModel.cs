using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using ECMSERVICESAPILib;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.JALNOTEC.CNL.Localization;
using ECMServicesAdapter.ConnectionServicesAdapters;

namespace Torlalor.JALNOTEC.LOMMetricHistory
{
    /// <summary>
    /// The LOM metric history model: reads the ECM's LOM metric log and the feature's enable
    /// through the kernel, and resets the log on the ECM. Errors reach the presenter through
    /// ErrorOccurred.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Torlalor.LOMMetricHistoryModel.1")]
    [Guid("2E8B7C0D-5A43-4F0B-9C61-0D83A1F4B083")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeaturesModel : CNL.SpecialFeatures.ECMPropertyPageHelper, IFeaturesModel
    {
        #region Constants

        /// <summary>
        /// The LOM metric log: the ECM's array 0x0083 (the part names no id, so it takes the part's
        /// own), one record a row of three elements: the key-on time (s), the ECM real time (s
        /// since 1 January 1970, UTC) and the average LOM. A record whose ECM real time is 0 is an
        /// empty slot.
        /// </summary>
        private const int LogArrayId = 0x0083;

        private const int LogRecordLength = 3;

        /// <summary>
        /// The reset of the log (known to the ECM by the feature's name), which takes no argument.
        /// </summary>
        private const int ResetOperationId = 0x00830200;

        /// <summary>
        /// The answer the reset gives when it cannot be run at all.
        /// </summary>
        private const int NoResponse = -1;

        #endregion

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public FeaturesModel()
        {
        }

        /// <summary>
        /// The type of the feature's connection; no connection when it is gone.
        /// </summary>
        public ConnectionTypesEnum ConnectionType
        {
            get
            {
                IConnection connection = ECMServices == null ? null : ECMServices.Connections.Get(ConnectionId);
                return connection == null ? ConnectionTypesEnum.CT_NoConnection : new ConnectionAdapter(connection).type;
            }
        }

        /// <summary>
        /// Gives the model the kernel and the connection and ECU it reads from (the page's host, or
        /// a print without a page).
        /// </summary>
        public void SetKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID)
        {
            ((IECMPropertyPageHelper)this).SetKernel(registryPath, kernel, bstrConnetionId, ModuleID);
        }

        /// <summary>
        /// Whether the ECM has the feature enabled (the parameter reads 1). A parameter that cannot
        /// be read raises ErrorOccurred and counts as not enabled.
        /// </summary>
        public bool CheckFeatureEnable(int parameter)
        {
            try
            {
                IParameter enable = Services.ReadParameter(parameter);
                if (enable.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return Convert.ToInt32(enable.RawValue, CultureInfo.InvariantCulture) == 1;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            RaiseErrorOccurred(FeatureError.FailedToReadFeatureStatusEnum);
            return false;
        }

        /// <summary>
        /// Reads the LOM metric log from the ECM: one entry a filled record, in the ECM's order,
        /// its occurrence numbered from 1, its key-on time as hh:mm:ss, its ECM real time as a UTC
        /// date and time and its average LOM as the ECM gives it. A log that cannot be read raises
        /// ErrorOccurred and gives no entries.
        /// </summary>
        public ICollection<FeatureLogParameters> InternalReadLogArray(ILocalizedStringProvider stringProvider, out int numberOfRows)
        {
            List<FeatureLogParameters> logParameters = new List<FeatureLogParameters>();
            try
            {
                IConnection connection = ECMServices.Connections.Get(ConnectionId);
                IReader reader = ((ICommunicationServices)ECMServices.CommunicationServices).Connector.GetReader(ConnectionId);
                IParameterValue log = reader.GetArrayValue(LogArrayId, GetECU(connection).SourceAddress, ParameterFactory.GetProtocol(connection));
                if (log.ReadStatus != ECMServicesErrorCodes.NoError)
                {
                    RaiseErrorOccurred(FeatureError.FailedToReadParameterData);
                }
                else
                {
                    List<IParameterValue> elements = new List<IParameterValue>(log.ValueAsCollection());
                    for (int index = 0; index + LogRecordLength <= elements.Count; index += LogRecordLength)
                    {
                        long ecmRealTime = elements[index + 1].ValueAs<long>();
                        if (ecmRealTime == 0)
                        {
                            continue;
                        }
                        logParameters.Add(new FeatureLogParameters
                        {
                            Occurrence = stringProvider.GetString("Occurrence") + " " + (logParameters.Count + 1).ToString(CultureInfo.InvariantCulture),
                            KeyOnTime = FormatKeyOnTime(elements[index].ValueAs<double>()),
                            ECMRealTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(ecmRealTime).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                            AverageLOM = Convert.ToString(elements[index + 2].Value, CultureInfo.InvariantCulture),
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
                RaiseErrorOccurred(FeatureError.FailedToReadParameterData);
            }
            numberOfRows = logParameters.Count;
            return logParameters;
        }

        /// <summary>
        /// Resets the LOM metric log on the ECM.
        /// </summary>
        /// <returns>The ECM's exit code (0 when it reset the log), or -1 when the reset could not be
        /// run.</returns>
        public int ExecuteOperation()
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

        private void RaiseErrorOccurred(FeatureError error)
        {
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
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

        /// <summary>
        /// A key-on time in seconds as hours (however many), minutes and seconds.
        /// </summary>
        private static string FormatKeyOnTime(double seconds)
        {
            TimeSpan keyOnTime = TimeSpan.FromSeconds(seconds);
            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", Math.Floor(keyOnTime.TotalHours), keyOnTime.Minutes, keyOnTime.Seconds);
        }
    }
}
