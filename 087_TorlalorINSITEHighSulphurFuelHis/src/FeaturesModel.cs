/*
 * Reads one ECM feature through the host kernel: two engine-lifetime totals and a log of AFT
 * high-sulphur-fuel events. SetKernel binds it to a kernel, connection and module, and Init, run
 * through the base helper, creates a hidden control and subscribes to the monitor manager. Each
 * total is read again whenever its monitor reports a change, and the result is posted to the
 * control's thread. Reads that fail are reported as ErrorOccurred with a FeatureError code, not as
 * exceptions. UnLoad stops the monitors, drops the subscription and disposes the control.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.HighSulphurFuelHistory
{
    /// <summary>
    /// Feature model: the engine-lifetime totals, followed through the kernel's monitors, and the
    /// ECM's AFT high-sulphur-fuel event log, read through the kernel, on the connection and ECU
    /// that SetKernel gives it. Monitor updates are raised on the thread that loaded it (the
    /// page's).
    /// </summary>
    [ProgId("Torlalor.HighSulphurFuelHistoryModel.1")]
    [Guid("5D0C7E2A-3B41-4F6E-9A87-0870C1F5E2B4")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeaturesModel : ECMPropertyPageHelper, IFeaturesModel
    {
        /// <summary>
        /// These are passed as the two arguments of IMonitor.Start for each total.
        /// </summary>
        private const int MonitorPollingRate = 0;
        private const int MonitorUpdateRate = 1000;

        /// <summary>
        /// Every monitor that BeginMonitoring starts is kept here so that UnLoad can stop it.
        /// </summary>
        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
        private IMonitorManager monitorManager;
        /// <summary>
        /// A hidden control whose handle belongs to the thread that ran Init. BeginInvoke on it
        /// moves monitor updates onto that thread.
        /// </summary>
        private Control invoker;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Parameterless constructor so the class can be created through COM by its ProgId.
        /// </summary>
        public FeaturesModel()
        {
        }

        /// <summary>
        /// Failures here go to HandleException instead of propagating. monitorManager then stays
        /// null.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                // CreateControl forces the handle to be made now, on this thread. Without a
                // handle, OnMonitorDataChanged drops every update.
                invoker = new Control();
                invoker.CreateControl();
                monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                monitorManager.DataChanged += OnMonitorDataChanged;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Each monitor is stopped in its own try, so one that throws does not leave the rest
        /// running.
        /// </summary>
        protected override void UnLoad()
        {
            foreach (IMonitor monitor in runningMonitors)
            {
                try
                {
                    monitor.Stop();
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }
            runningMonitors.Clear();
            if (monitorManager != null)
            {
                // The handler is removed before the control is disposed, so no new update is
                // posted to a disposed control.
                monitorManager.DataChanged -= OnMonitorDataChanged;
            }
            invoker?.Dispose();
            base.UnLoad();
        }

        #region IFeaturesModel Members

        /// <summary>
        /// Starts a monitor for each engine-lifetime total.
        /// </summary>
        public void BeginMonitoring()
        {
            foreach (string token in FeatureTokens.EngineLifetimeTotals)
            {
                IMonitor monitor = monitorManager.GetMonitor(token);
                runningMonitors.Add(monitor);
                // Every call adds one more monitor per total to runningMonitors.
                monitor.Start(MonitorPollingRate, MonitorUpdateRate);
            }
        }

        /// <summary>
        /// The parameter's display name and unit from the metadata.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IMetadataServices metadata = ECMServices.MetadataServices;
            int ecuType = GetECU(ECMServices.Connections.Get(ConnectionId)).ECUType;
            // Tokens are decimal forms of the ECM ids. For example, "8847617" parses to 8847617,
            // which is 0x00870101.
            int id = ToId(parameterId);
            // When no definition exists, the unit falls back to an empty string while the display
            // name is still looked up.
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, id);
            return new ParameterDisplayInfo
            {
                ParameterId = parameterId,
                DisplayName = metadata.GetParameterDisplayNameInEnglish(id, ecuType),
                Unit = definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId)
            };
        }

        /// <summary>
        /// The events of the log, in the ECM's order; a log that cannot be read raises
        /// ErrorOccurred and gives none.
        /// </summary>
        public ICollection<FeatureLogParameters> InternalReadAFTHighSulphurFuelActiveParmArray()
        {
            List<FeatureLogParameters> events = new List<FeatureLogParameters>();
            try
            {
                IConnection connection = ECMServices.Connections.Get(ConnectionId);
                IReader reader = ((ICommunicationServices)ECMServices.CommunicationServices).Connector.GetReader(ConnectionId);
                IParameterValue log = reader.GetArrayValue(FeatureTokens.EventLogArrayId, GetECU(connection).SourceAddress,
                    Torlalor.INSITE.Kernel.DataServices.ParameterFactory.GetProtocol(connection));
                // A failed array read raises one error and returns the empty list.
                if (log.ReadStatus != ECMServicesErrorCodes.NoError)
                {
                    OnErrorOccurred(FeatureError.FailedToReadParameterData);
                    return events;
                }
                List<IParameterValue> elements = new List<IParameterValue>(log.ValueAsCollection());
                // Elements are taken in pairs, and a trailing element without a partner is
                // skipped. Five elements give records at 0 and 2, and element 4 is dropped.
                for (int index = 0; index + FeatureTokens.EventRecordLength <= elements.Count; index += FeatureTokens.EventRecordLength)
                {
                    FeatureLogParameters record = new FeatureLogParameters
                    {
                        EcmRealTime = elements[index].ValueAs<uint>(),
                        EngineHours = elements[index + 1].ValueAs<uint>()
                    };
                    // A slot whose real time is 0 holds no event and is left out. The order of the
                    // remaining events is kept.
                    if (record.EcmRealTime > 0)
                    {
                        events.Add(record);
                    }
                }
            }
            catch (Exception ex)
            {
                // Events collected before the exception are still returned, with the error raised
                // once.
                HandleException(ex);
                OnErrorOccurred(FeatureError.FailedToReadParameterData);
            }
            return events;
        }

        /// <summary>
        /// Whether the ECM's calibration answers reads of every engine-lifetime total.
        /// </summary>
        public bool IsParametersReadableInCal()
        {
            // Returns at the first total that fails to read, so the later ones are not tried.
            string value;
            foreach (string token in FeatureTokens.EngineLifetimeTotals)
            {
                if (!TryReadDisplayValue(token, out value))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The kernel, connection and ECU the reads go to, as the host gives a helper.
        /// </summary>
        public void SetKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID)
        {
            ((IECMPropertyPageHelper)this).SetKernel(registryPath, kernel, bstrConnetionId, ModuleID);
        }

        /// <summary>
        /// Each engine-lifetime total with its value as the ECM gives it now; a total that cannot
        /// be read raises ErrorOccurred and shows "-".
        /// </summary>
        public List<Tuple<ParameterDisplayInfo, string>> GetMonitorDataForPrint()
        {
            List<Tuple<ParameterDisplayInfo, string>> data = new List<Tuple<ParameterDisplayInfo, string>>();
            foreach (string token in FeatureTokens.EngineLifetimeTotals)
            {
                string value;
                // Each unreadable total raises its own error, so the caller's handler may see more
                // than one.
                if (!TryReadDisplayValue(token, out value))
                {
                    value = "-";
                    OnErrorOccurred(FeatureError.FailedToReadParameterData);
                }
                data.Add(Tuple.Create(GetParameterDisplayInfo(token), value));
            }
            return data;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A monitored total, read again for its display value and handed to the page's thread.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            // The manager may report parameters other than these totals, and those are ignored.
            if (Array.IndexOf(FeatureTokens.EngineLifetimeTotals, e.ParameterToken) < 0)
            {
                return;
            }
            string value;
            // The read runs on the thread that raised the event, before anything is posted. The
            // delegate then only raises the result it captured.
            bool read = TryReadDisplayValue(e.ParameterToken, out value);
            Control target = invoker;
            // After UnLoad, or before the handle exists, the update is dropped without an error.
            if (target != null && target.IsHandleCreated && !target.IsDisposed)
            {
                // BeginInvoke returns at once, so the monitor's thread does not wait for the
                // page's handlers.
                target.BeginInvoke((MethodInvoker)delegate
                {
                    if (read)
                    {
                        MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, value));
                    }
                    else
                    {
                        OnErrorOccurred(FeatureError.FailedToReadParameterData);
                    }
                });
            }
        }

        /// <summary>
        /// A read counts only when LastReadStatus is NoError. Otherwise, and when an exception is
        /// caught, value is null and the result is false.
        /// </summary>
        private bool TryReadDisplayValue(string token, out string value)
        {
            value = null;
            try
            {
                IParameter parameter = Services.ReadParameter(ToId(token));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    value = parameter.DisplayValue;
                    return true;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            return false;
        }

        /// <summary>
        /// The ECU the feature works on, on its connection.
        /// </summary>
        private IECU GetECU(IConnection connection)
        {
            // Returns the module's ECU from the first system on the connection that has it, or
            // null when no system does.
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

        private static int ToId(string token)
        {
            // A token that is not a plain integer throws FormatException.
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private void OnErrorOccurred(FeatureError error)
        {
            // The FeatureError value is cast to int because the event args carry only a number.
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs((int)error));
        }

        #endregion
    }
}
