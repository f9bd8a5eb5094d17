using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMSERVICESAPILib;
using ECMServicesAdapter.ConnectionServicesAdapters;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.TurbochargerActuatorCompatibility
{
    /// <summary>
    /// The feature's model: follows the actuator's parameters through the kernel's monitors, reads
    /// the calibration list and whether the ECM blocks the actuator's rotation through the helper's
    /// data service. Its monitor values are raised on the thread that loaded it (the page's).
    /// </summary>
    [Guid("2F6A0C41-7B3E-4D59-9E18-067A0C7E0001")]
    [ComVisible(true)]
    [ProgId("Torlalor.TurbochargerActuatorCompatibilityModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeatureModel : ECMPropertyPageHelper, ITurbochargerActuatorCompatibilityModel
    {
        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
        private readonly HashSet<string> reportedTokens = new HashSet<string>();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;

        /// <summary>
        /// A window of the thread that loaded the model (the page's): the monitors' values are
        /// handed to that thread through it.
        /// </summary>
        private Control invoker;

        /// <summary>
        /// Parameterless, so the host can create it by its ProgId.
        /// </summary>
        public FeatureModel()
        {
        }

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<DisplayUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Gets the type of the feature's connection; no connection when it is gone.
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
        /// Whether the ECM blocks the actuator's rotation; false when it cannot be read (the
        /// failure is reported).
        /// </summary>
        public bool TCARotationBlocked
        {
            get
            {
                IParameter parameter = Read(FeatureTokens.TCARotationBlocked);
                return parameter != null && Convert.ToDouble(parameter.RawValue, CultureInfo.InvariantCulture) == 1;
            }
        }

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                invoker = new Control();
                invoker.CreateControl();
                dataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                monitorManager.DataChanged += OnMonitorDataChanged;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        protected override void UnLoad()
        {
            foreach (IMonitor monitor in runningMonitors)
            {
                monitor.Stop();
            }
            runningMonitors.Clear();
            if (monitorManager != null)
            {
                monitorManager.DataChanged -= OnMonitorDataChanged;
            }
            if (invoker != null)
            {
                invoker.Dispose();
            }
            base.UnLoad();
        }

        /// <summary>
        /// Starts the monitors of the feature's monitored parameters.
        /// </summary>
        public void StartMonitoring()
        {
            foreach (string token in FeatureTokens.MonitorParameters)
            {
                IMonitor monitor = monitorManager.GetMonitor(token);
                runningMonitors.Add(monitor);
                monitor.Start(FeatureTokens.MonitorPollingRate, FeatureTokens.MonitorUpdateRate);
            }
        }

        /// <summary>
        /// Reads the calibration list: each parameter's display name and value ("-" when it
        /// cannot be read: the failure is reported).
        /// </summary>
        public ICollection<CalibrationListParameterInfo> ReadCalibrationListParameter()
        {
            var list = new List<CalibrationListParameterInfo>();
            foreach (string token in FeatureTokens.CalibrationListParameters)
            {
                IParameter parameter = Read(token);
                list.Add(new CalibrationListParameterInfo(GetParameterDisplayInfo(token), parameter == null ? FeatureTokens.NotAvailable : parameter.DisplayValue));
            }
            return list;
        }

        /// <summary>
        /// The parameter's display name from the metadata.
        /// </summary>
        public string GetParameterDisplayInfo(string parameterId)
        {
            int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
            return ECMServices.MetadataServices.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType);
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the parameter from the ECM; null when it cannot be read (the failure is reported,
        /// once a parameter).
        /// </summary>
        private IParameter Read(string token)
        {
            try
            {
                IParameter parameter = dataService.ReadParameter(ToId(token));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            if (reportedTokens.Add(token))
            {
                ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(FeatureError.FailedToReadParameterData));
            }
            return null;
        }

        /// <summary>
        /// A monitored value, read again for its display value and handed to the page's thread.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            if (Array.IndexOf(FeatureTokens.MonitorParameters, e.ParameterToken) < 0)
            {
                return;
            }
            Control target = invoker;
            if (target != null && target.IsHandleCreated && !target.IsDisposed)
            {
                target.BeginInvoke((MethodInvoker)delegate
                {
                    IParameter parameter = Read(e.ParameterToken);
                    MonitorUpdated?.Invoke(this, new DisplayUpdatedEventArgs(e.ParameterToken, parameter == null ? FeatureTokens.NotAvailable : parameter.DisplayValue));
                });
            }
        }
    }
}
