using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using ConnectionType = Torlalor.JALNOTEC.Kernel.ECMServicesAPI.ConnectionType;

namespace Torlalor.JALNOTEC.KnockCountReset
{
    /// <summary>
    /// The knock count reset's logic: reads the ECM's knock counts (a cylinder of a bank), knock
    /// derate (a bank) and heavy knock derate counts (present and previous, a bank), follows them
    /// through the kernel's monitors, and resets them: the knock counts and the knock derate by the
    /// ECM's reset operations, a bank's heavy knock derate counts by writing them (the present count
    /// becomes the previous one, the present count and the bank's HDK flag 0). For the print
    /// toolbar it reads another connection's ECM (InitModel) until ResetConnectionIDForPrinting.
    /// Its events are raised on the thread that loaded it (the page's).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("0E0D94DE-75F2-4D0C-9FD0-BA85A33B60A1")]
    [ProgId("Torlalor.KnockCountResetModel.1")]
    public class KnockCountResetModel : ECMPropertyPageHelper, IKnockCountResetModel
    {
        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private readonly List<IMonitor> monitors = new List<IMonitor>();

        /// <summary>
        /// What to raise for a monitored token's value, and the last raw value of each (a value is
        /// read for display only when it changed).
        /// </summary>
        private readonly Dictionary<int, Action<string>> monitoredTokens = new Dictionary<int, Action<string>>();
        private readonly Dictionary<int, string> lastRawValues = new Dictionary<int, string>();

        /// <summary>
        /// The data service of the connection being printed (InitModel), its kernel and connection;
        /// null when the page's own ECM is read.
        /// </summary>
        private IECUDataService printDataService;
        private IECMServices printKernel;
        private int printConnectionId;

        /// <summary>
        /// A window of the thread that loaded the model (the page's): the monitors' values are
        /// handed to that thread through it.
        /// </summary>
        private Control invoker;

        public KnockCountResetModel()
        {
        }

        #region Events

        public event EventHandler<KnockDerateMonitorUpdatedEventArgs> KnockDerateMonitorUpdated;

        public event EventHandler<KnockCountMonitorUpdatedEventArgs> KnockCountMonitorUpdated;

        public event EventHandler<HeavyKnockDerateCountMonitorUpdatedEventArgs> HeavyKnockDerateCountMonitorUpdated;

        public event EventHandler<KnockCountButtonStateUpdatedEventArgs> ButtonStateUpdated;

        public event EventHandler<KnockCountResetSuccessEventArgs> ResetSuccess;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<KnockCounterParameterUpdatedEventArgs> CounterParameterUpdated;

        #endregion

        #region Page helper overrides

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                invoker = new Control();
                invoker.CreateControl();
                dataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
            }
            catch (Exception ex)
            {
                OnErrorOccurred(FeatureError.FailedToGetHelper, ex);
            }
        }

        protected override void UnLoad()
        {
            StopMonitoring();
            if (monitorManager != null)
            {
                monitorManager.DataChanged -= OnMonitorDataChanged;
            }
            ResetConnectionIDForPrinting();
            if (invoker != null)
            {
                invoker.Dispose();
            }
            base.UnLoad();
        }

        #endregion

        #region IKnockCountResetModel

        /// <summary>
        /// Follows, once a second, the values of the features the ECM has: the knock count of each
        /// cylinder of the application and the heavy knock derate counts of both banks, and the
        /// knock derate of both banks.
        /// </summary>
        public void StartMonitoring()
        {
            StopMonitoring();
            try
            {
                EnabledFeature feature = EnabledFeature.Unknown;
                EnabledFeature derate = EnabledFeature.Unknown;
                IsFeatureAvailable(ref feature, ref derate);
                monitoredTokens.Clear();
                lastRawValues.Clear();
                if (IsSupported(feature))
                {
                    long cylindersA = 0;
                    long cylindersB = 0;
                    GetApplicationCylinderCount(ref cylindersA, ref cylindersB);
                    long[] cylinders = { cylindersA, cylindersB };
                    for (int bank = KnockCountResetConstants.BankA; bank <= KnockCountResetConstants.BankB; bank++)
                    {
                        for (int cylinder = 1; cylinder <= cylinders[bank]; cylinder++)
                        {
                            int knockCylinder = cylinder;
                            int knockBank = bank;
                            monitoredTokens[KnockCountResetTokens.KnockCount(cylinder, bank)] = value =>
                                KnockCountMonitorUpdated?.Invoke(this, new KnockCountMonitorUpdatedEventArgs(knockCylinder, knockBank, value));
                        }
                        int countBank = bank;
                        monitoredTokens[GetupdatedHDKCounters(bank, KnockCountResetTokens.HeavyKnockDerateCountPresent)] = value =>
                            HeavyKnockDerateCountMonitorUpdated?.Invoke(this, new HeavyKnockDerateCountMonitorUpdatedEventArgs(KnockCountResetConstants.PresentCount, countBank, value));
                        monitoredTokens[GetupdatedHDKCounters(bank, KnockCountResetTokens.HeavyKnockDerateCountPrevious)] = value =>
                            HeavyKnockDerateCountMonitorUpdated?.Invoke(this, new HeavyKnockDerateCountMonitorUpdatedEventArgs(KnockCountResetConstants.PreviousCount, countBank, value));
                    }
                }
                if (IsSupported(derate))
                {
                    for (int bank = KnockCountResetConstants.BankA; bank <= KnockCountResetConstants.BankB; bank++)
                    {
                        int derateBank = bank;
                        monitoredTokens[KnockCountResetTokens.KnockDerate(bank)] = value =>
                            KnockDerateMonitorUpdated?.Invoke(this, new KnockDerateMonitorUpdatedEventArgs(derateBank, value));
                    }
                }
                if (monitoredTokens.Count == 0)
                {
                    return;
                }

                if (monitorManager == null)
                {
                    monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                    monitorManager.DataChanged += OnMonitorDataChanged;
                }
                foreach (int token in monitoredTokens.Keys)
                {
                    IMonitor monitor = monitorManager.GetMonitor(token.ToString(CultureInfo.InvariantCulture));
                    monitor.Start(KnockCountResetConstants.MonitorPollingRate, KnockCountResetConstants.MonitorUpdateRate);
                    monitors.Add(monitor);
                }
            }
            catch (Exception ex)
            {
                OnErrorOccurred(FeatureError.ErrorWhileStartMonitor, ex);
            }
        }

        /// <summary>
        /// The kind of the page's connection (an image has no ECM to reset).
        /// </summary>
        public ConnectionType GetConnectionType()
        {
            IConnection connection = ECMServices == null ? null : ECMServices.Connections.Get(ConnectionId);
            return connection == null ? ConnectionType.Unknown : (ConnectionType)(int)connection.ConnectionType;
        }

        /// <summary>
        /// The cylinders whose knock counts the ECM keeps on bank A and bank B (0 when they cannot
        /// be read).
        /// </summary>
        public void GetBankCylinderCount(ref long bankCylinderCountA, ref long bankCylinderCountB)
        {
            bankCylinderCountA = ReadCount(KnockCountResetTokens.BankCylinderCountA);
            bankCylinderCountB = ReadCount(KnockCountResetTokens.BankCylinderCountB);
        }

        /// <summary>
        /// Reads the ECM of another connection and module (the print toolbar's) from now on, until
        /// ResetConnectionIDForPrinting.
        /// </summary>
        public void InitModel(string regKeyPath, object Kernel, int ModuleID, int connectionID)
        {
            ResetConnectionIDForPrinting();
            try
            {
                IECMServices kernel = (IECMServices)Kernel;
                IECUDataService service = kernel.GetDataServices(connectionID).AddECUDataService(connectionID);
                service.ECUId = ModuleID;
                printKernel = kernel;
                printConnectionId = connectionID;
                printDataService = service;
            }
            catch (Exception ex)
            {
                OnErrorOccurred(FeatureError.FailedToGetHelper, ex);
            }
        }

        /// <summary>
        /// The token's value as the ECM gives it, for display; "-" when it cannot be read (the
        /// failure is reported).
        /// </summary>
        public string GetDisplayValue(int TokenID)
        {
            return DisplayValue(ActiveDataService, TokenID);
        }

        /// <summary>
        /// The cylinders of the application on bank A and bank B (0 when they cannot be read).
        /// </summary>
        public void GetApplicationCylinderCount(ref long applicationCylinderCountA, ref long applicationCylinderCountB)
        {
            applicationCylinderCountA = ReadCount(KnockCountResetTokens.ApplicationCylinderCountA);
            applicationCylinderCountB = ReadCount(KnockCountResetTokens.ApplicationCylinderCountB);
        }

        /// <summary>
        /// The token's raw value; null when it cannot be read (the failure is reported).
        /// </summary>
        public object GetRawValue(int tokenId)
        {
            try
            {
                return ReadParameter(ActiveDataService, tokenId).RawValue;
            }
            catch (Exception ex)
            {
                OnErrorOccurred(FeatureError.FailedToReadParameter, ex);
                return null;
            }
        }

        /// <summary>
        /// Runs the ECM's knock count reset; once it accepted it, gives the count each bank's
        /// cylinders now hold (as the ECM gives back cylinder 1's) and reports the success. A reset
        /// the ECM refuses or that cannot reach it is reported; the values are then -1.
        /// </summary>
        public void ResetKnockCount(out long parameterValueA, out long parameterValueB)
        {
            parameterValueA = -1;
            parameterValueB = -1;
            try
            {
                IGroup outParams = RunOperation(KnockCountResetTokens.KnockCountResetOperation);
                long valueA = Convert.ToInt64(OutputValue(outParams, KnockCountResetTokens.KnockCount(1, KnockCountResetConstants.BankA)));
                long valueB = Convert.ToInt64(OutputValue(outParams, KnockCountResetTokens.KnockCount(1, KnockCountResetConstants.BankB)));
                parameterValueA = valueA;
                parameterValueB = valueB;
                ResetSuccess?.Invoke(this, new KnockCountResetSuccessEventArgs(ResetSuccessfulFor.KnockCount));
            }
            catch (Exception ex)
            {
                OnErrorOccurred(FeatureError.ResetKnockCount, ex);
            }
        }

        /// <summary>
        /// Runs the ECM's knock derate reset; once it accepted it, gives each bank's derate as the
        /// ECM gives it back and reports the success. A reset the ECM refuses or that cannot reach it
        /// is reported; the values are then -1.
        /// </summary>
        public void ResetKnockDerate(out double parameterValueA, out double parameterValueB)
        {
            parameterValueA = -1;
            parameterValueB = -1;
            try
            {
                IGroup outParams = RunOperation(KnockCountResetTokens.KnockDerateResetOperation);
                double valueA = OutputValue(outParams, KnockCountResetTokens.KnockDerate(KnockCountResetConstants.BankA));
                double valueB = OutputValue(outParams, KnockCountResetTokens.KnockDerate(KnockCountResetConstants.BankB));
                parameterValueA = valueA;
                parameterValueB = valueB;
                ResetSuccess?.Invoke(this, new KnockCountResetSuccessEventArgs(ResetSuccessfulFor.KnockDerate));
            }
            catch (Exception ex)
            {
                OnErrorOccurred(FeatureError.FailedToWriteResetParameter, ex);
            }
        }

        /// <summary>
        /// Which resets the page's ECM offers (see CheckFeatures).
        /// </summary>
        public void IsFeatureAvailable(ref EnabledFeature enableFeature, ref EnabledFeature enumDerateEnable)
        {
            CheckFeatures(dataService, ref enableFeature, ref enumDerateEnable);
        }

        /// <summary>
        /// Which resets the ECM being printed offers (the page's when none was set by InitModel).
        /// </summary>
        public void IsFeatureAvailableForPrinting(ref EnabledFeature enableFeature, ref EnabledFeature enumDerateEnable)
        {
            CheckFeatures(ActiveDataService, ref enableFeature, ref enumDerateEnable);
        }

        /// <summary>
        /// Reads the page's own ECM again: gives back the data service InitModel made.
        /// </summary>
        public void ResetConnectionIDForPrinting()
        {
            if (printDataService == null)
            {
                return;
            }
            try
            {
                printKernel.GetDataServices(printConnectionId).Remove(printDataService.Id);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            printDataService = null;
            printKernel = null;
        }

        public void ResetLBHDKCounts()
        {
            ResetHDKCounts(KnockCountResetConstants.BankA);
        }

        public void ResetRBHDKCounts()
        {
            ResetHDKCounts(KnockCountResetConstants.BankB);
        }

        /// <summary>
        /// Writes a counter's value (display value) to the ECM and reports the value it then holds.
        /// </summary>
        public void WriteCounterValue(int paramId, string value)
        {
            WriteCounter(paramId, value);
        }

        /// <summary>
        /// A heavy knock derate counter's (or flag's) value of a bank: paramId is the left bank's
        /// token.
        /// </summary>
        public string ReadCounterValue(int paramId, int bankType)
        {
            return GetDisplayValue(GetupdatedHDKCounters(bankType, paramId));
        }

        /// <summary>
        /// Reads the bank's HDK flag and reports it as the state of the bank's reset button: it can
        /// be reset while the flag is set.
        /// </summary>
        public void GetHDKCFlagStateType(int bankType)
        {
            string flag = ReadCounterValue(KnockCountResetTokens.HeavyKnockDerateFlag, bankType);
            double value;
            bool set = double.TryParse(flag, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value != 0;
            ButtonStateUpdated?.Invoke(this, new KnockCountButtonStateUpdatedEventArgs(set));
        }

        /// <summary>
        /// The token of the bank (0 left, 1 right) for a left bank heavy knock derate token.
        /// </summary>
        public int GetupdatedHDKCounters(int sourceBank, int nToken)
        {
            return nToken + sourceBank * KnockCountResetTokens.RightBankOffset;
        }

        #endregion

        #region Private methods

        private IECUDataService ActiveDataService
        {
            get { return printDataService ?? dataService; }
        }

        private static bool IsSupported(EnabledFeature feature)
        {
            return feature != EnabledFeature.FeatureNotSupported && feature != EnabledFeature.Unknown;
        }

        private static IParameter ReadParameter(IECUDataService service, int tokenId)
        {
            if (service == null)
            {
                throw new InvalidOperationException("No data service to read parameter " + tokenId + " through.");
            }
            IParameter parameter = service.ReadParameter(tokenId);
            if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
            {
                throw new ECMServicesException(parameter.LastReadStatus, "Parameter " + tokenId + " could not be read");
            }
            return parameter;
        }

        private string DisplayValue(IECUDataService service, int tokenId)
        {
            try
            {
                return ReadParameter(service, tokenId).DisplayValue;
            }
            catch (Exception ex)
            {
                OnErrorOccurred(FeatureError.FailedToReadParameterData, ex);
                return KnockCountResetConstants.NotAvailable;
            }
        }

        private long ReadCount(int tokenId)
        {
            object raw = GetRawValue(tokenId);
            return raw == null ? 0 : Convert.ToInt64(Convert.ToDouble(raw, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The knock count and heavy knock derate count resets (enableFeature) and the knock derate
        /// reset (enumDerateEnable) by the ECM's enable tokens: 1 enabled, 0 disabled; an enable
        /// token the ECM does not know means the feature is not supported; a read that fails leaves
        /// it unknown (reported).
        /// </summary>
        private void CheckFeatures(IECUDataService service, ref EnabledFeature enableFeature, ref EnabledFeature enumDerateEnable)
        {
            try
            {
                int? knockCount = ReadEnable(service, KnockCountResetTokens.KnockCountResetEnable);
                int? heavyKnockDerateCount = ReadEnable(service, KnockCountResetTokens.HeavyKnockDerateCountResetEnable);
                int? knockDerate = ReadEnable(service, KnockCountResetTokens.KnockDerateResetEnable);

                if (knockCount == null && heavyKnockDerateCount == null)
                {
                    enableFeature = EnabledFeature.FeatureNotSupported;
                }
                else if (knockCount == 1 && heavyKnockDerateCount == 1)
                {
                    enableFeature = EnabledFeature.KnockCountAndKnockHDCountEnable;
                }
                else if (knockCount == 1)
                {
                    enableFeature = EnabledFeature.OnlyKnockCountResetEnabled;
                }
                else if (heavyKnockDerateCount == 1)
                {
                    enableFeature = EnabledFeature.OnlyHeavyKnockDerateCountResetEnabled;
                }
                else
                {
                    enableFeature = EnabledFeature.KnockCountAndKnockHDCountDisable;
                }

                if (knockDerate == null)
                {
                    enumDerateEnable = EnabledFeature.FeatureNotSupported;
                }
                else
                {
                    enumDerateEnable = knockDerate == 1 ? EnabledFeature.OnlyKnockDerateResetEnabled : EnabledFeature.KnockDerateResetDisable;
                }
            }
            catch (Exception ex)
            {
                enableFeature = EnabledFeature.Unknown;
                enumDerateEnable = EnabledFeature.Unknown;
                OnErrorOccurred(FeatureError.FailedToReadParameter, ex);
            }
        }

        /// <summary>
        /// An enable token's value; null when the ECM does not know the token.
        /// </summary>
        private static int? ReadEnable(IECUDataService service, int tokenId)
        {
            if (service == null)
            {
                throw new InvalidOperationException("No data service to read parameter " + tokenId + " through.");
            }
            IParameter parameter = service.ReadParameter(tokenId);
            if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
            {
                return null;
            }
            return Convert.ToInt32(Convert.ToDouble(parameter.RawValue, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Runs one of the ECM's reset operations (no input); an answer other than success throws.
        /// </summary>
        private IGroup RunOperation(int operationId)
        {
            IGroup outParams;
            int response = dataService.ExecuteOperation(operationId, new ParameterValueGroup(), out outParams);
            if (response != KnockCountResetConstants.OperationSuccess)
            {
                throw new InvalidOperationException("The ECM refused operation " + operationId + " (" + response + ").");
            }
            return outParams;
        }

        /// <summary>
        /// The value of one of the operation's outputs; one the ECM did not give back throws.
        /// </summary>
        private static double OutputValue(IGroup outParams, int tokenId)
        {
            if (outParams != null)
            {
                foreach (IParameter parameter in outParams)
                {
                    if (parameter.Id == tokenId)
                    {
                        return Convert.ToDouble(parameter.RawValue, CultureInfo.InvariantCulture);
                    }
                }
            }
            throw new InvalidOperationException("The ECM gave no value of parameter " + tokenId + " back.");
        }

        /// <summary>
        /// The bank's heavy knock derate counts: the present count becomes the previous one, then
        /// the present count and the bank's HDK flag are cleared; the flag's state is reported
        /// again. A count that cannot be read or written stops the reset (reported).
        /// </summary>
        private void ResetHDKCounts(int bank)
        {
            string present = ReadCounterValue(KnockCountResetTokens.HeavyKnockDerateCountPresent, bank);
            if (present == KnockCountResetConstants.NotAvailable)
            {
                return;
            }
            if (WriteCounter(GetupdatedHDKCounters(bank, KnockCountResetTokens.HeavyKnockDerateCountPrevious), present)
                && WriteCounter(GetupdatedHDKCounters(bank, KnockCountResetTokens.HeavyKnockDerateCountPresent), "0")
                && WriteCounter(GetupdatedHDKCounters(bank, KnockCountResetTokens.HeavyKnockDerateFlag), "0"))
            {
                GetHDKCFlagStateType(bank);
            }
        }

        /// <summary>
        /// Writes the value and reads it back; true when the ECM took it.
        /// </summary>
        private bool WriteCounter(int paramId, string value)
        {
            try
            {
                dataService.WriteParameter(paramId, (object)value, false, false);
                IParameter written = ReadParameter(dataService, paramId);
                int held = Convert.ToInt32(Convert.ToDouble(written.RawValue, CultureInfo.InvariantCulture));
                CounterParameterUpdated?.Invoke(this, new KnockCounterParameterUpdatedEventArgs(written.LastSourceAddress, paramId, held));
                return true;
            }
            catch (Exception ex)
            {
                OnErrorOccurred(FeatureError.FailedToWriteResetParameter, ex);
                return false;
            }
        }

        private void StopMonitoring()
        {
            foreach (IMonitor monitor in monitors)
            {
                try
                {
                    monitor.Stop();
                }
                catch (Exception ex)
                {
                    OnErrorOccurred(FeatureError.ErrorWhileStoppingMonitor, ex);
                }
            }
            monitors.Clear();
        }

        /// <summary>
        /// A monitored value, handed to the page's thread; a value that changed is read for display
        /// and reported by its kind.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            int token;
            if (!int.TryParse(e.ParameterToken, NumberStyles.Integer, CultureInfo.InvariantCulture, out token))
            {
                return;
            }
            string raw = Convert.ToString(e.Value, CultureInfo.InvariantCulture);
            Post(() =>
            {
                Action<string> report;
                string last;
                if (monitors.Count == 0 || !monitoredTokens.TryGetValue(token, out report)
                    || (lastRawValues.TryGetValue(token, out last) && last == raw))
                {
                    return;
                }
                lastRawValues[token] = raw;
                report(DisplayValue(dataService, token));
            });
        }

        private void Post(Action action)
        {
            Control target = invoker;
            if (target != null && target.IsHandleCreated && !target.IsDisposed)
            {
                target.BeginInvoke((MethodInvoker)delegate { action(); });
            }
        }

        private void OnErrorOccurred(FeatureError error, Exception ex)
        {
            HandleException(ex);
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }

        #endregion
    }
}
