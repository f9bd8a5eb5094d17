using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ECMSERVICESAPILib;
using ECMServicesAdapter.ConnectionServicesAdapters;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.ASCRCatalystColdSoakOverride
{
    /// <summary>
    /// The feature's logic: runs the override operation with the test state to start and stop the
    /// ASCR catalyst cold soak override and, while it runs, follows its status and monitors on a
    /// thread of its own (the simulator thread), which reads them once a period; a status other
    /// than active ends the feature. What the thread reads is handed to the thread that loaded the
    /// model (the page's), on which all its events are raised.
    /// </summary>
    [Guid("5C0E2B7A-74A1-4D6B-9C3E-0074A5C7D001")]
    [ComVisible(true)]
    [ProgId("Torlalor.ASCRCatalystColdSoakOverrideModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ASCRCatalystColdSoakOverrideModel : ECMPropertyPageHelper, IASCRCatalystColdSoakOverrideModel
    {
        private IECUDataService dataService;
        private FeatureState state = FeatureState.Precondition;
        private Thread simulatorThread;

        /// <summary>
        /// A window of the thread that loaded the model (the page's): what the simulator thread
        /// reads is handed to that thread through it.
        /// </summary>
        private Control invoker;

        public event EventHandler<FeatureStatusUpdatedEventArgs> FeatureStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler FeatureStopped;

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                this.invoker = new Control();
                this.invoker.CreateControl();
                this.dataService = (IECUDataService)this.GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        protected override void UnLoad()
        {
            this.AbortSimulatorThread();
            if (this.invoker != null)
            {
                this.invoker.Dispose();
            }

            base.UnLoad();
        }

        /// <summary>
        /// The type of the feature's connection; no connection when it is gone.
        /// </summary>
        public ConnectionTypesEnum ConnectionType()
        {
            IConnection connection = this.ECMServices == null ? null : this.ECMServices.Connections.Get(this.ConnectionId);
            return connection == null ? ConnectionTypesEnum.CT_NoConnection : new ConnectionAdapter(connection).type;
        }

        public bool IsSimulatorConnection()
        {
            return this.ConnectionType() == ConnectionTypesEnum.CT_Simulator;
        }

        /// <summary>
        /// Runs the operation with the start argument; once the ECM takes it, the status it
        /// reports is taken: active starts the thread that follows the feature, any other (a
        /// prohibiting condition) ends it. A feature that runs already starts nothing.
        /// </summary>
        public FeatureState StartFeature()
        {
            if (this.state == FeatureState.Running)
            {
                return this.state;
            }

            if (!this.RunOperation(ASCRCatalystColdSoakOverrideConstants.TestStateStart))
            {
                this.state = FeatureState.OperationFailed;
                this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StartOperationFailed));
                return this.state;
            }

            this.state = FeatureState.Running;
            FeatureStatus status = this.ReadStatus();
            if (status == FeatureStatus.Active || status == FeatureStatus.Unknown)
            {
                this.simulatorThread = new Thread(this.FollowFeature) { IsBackground = true, Name = "ASCR catalyst cold soak override" };
                this.simulatorThread.Start();
            }
            else
            {
                this.EndFeature();
            }

            return this.state;
        }

        /// <summary>
        /// Runs the operation with the stop argument; the thread ends and the status the ECM then
        /// reports is taken. A stop the ECM does not take is reported and leaves the feature
        /// running.
        /// </summary>
        public FeatureState StopFeature()
        {
            if (this.state != FeatureState.Running)
            {
                return this.state;
            }

            if (!this.RunOperation(ASCRCatalystColdSoakOverrideConstants.TestStateStop))
            {
                this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StopOperationFailed));
                return this.state;
            }

            this.AbortSimulatorThread();
            this.ReadStatus();
            this.EndFeature();
            return this.state;
        }

        /// <summary>
        /// The thread that follows the running feature ends (at its next look, within a tenth of a
        /// second and a read); the feature is not stopped on the ECM.
        /// </summary>
        public FeatureState AbortSimulatorThread()
        {
            Thread running = this.simulatorThread;
            this.simulatorThread = null;
            if (running != null && running != Thread.CurrentThread && running.IsAlive)
            {
                running.Join(2 * ASCRCatalystColdSoakOverrideConstants.PollingRate);
            }

            return this.state;
        }

        /// <summary>
        /// The parameter's display name and unit from the metadata.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IMetadataServices metadata = this.ECMServices.MetadataServices;
            int ecuType = this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType;
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
            return new ParameterDisplayInfo
            {
                DisplayName = metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType),
                Unit = definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId)
            };
        }

        /// <summary>
        /// The parameter's value as the ECM gives it; "-" when it cannot be read (the failure is
        /// reported).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            string value = this.TryReadDisplayValue(tokenId);
            if (value == null)
            {
                this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(FeatureError.FailedToReadParameterData));
                return ASCRCatalystColdSoakOverrideConstants.NotAvailable;
            }

            return value;
        }

        /// <summary>
        /// The parameter's display value; null when it cannot be read.
        /// </summary>
        private string TryReadDisplayValue(string tokenId)
        {
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(tokenId));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter.DisplayValue;
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            return null;
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the status the ECM reports and reports it; Unknown when it cannot be read (the
        /// failure is reported) or is none of the feature's.
        /// </summary>
        private FeatureStatus ReadStatus()
        {
            FeatureStatus status = this.TryReadStatus();
            this.ReportStatus(status);
            return status;
        }

        private FeatureStatus TryReadStatus()
        {
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(ASCRCatalystColdSoakOverrideConstants.StatusToken));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    int value = Convert.ToInt32(Convert.ToDouble(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
                    return Enum.IsDefined(typeof(FeatureStatus), value) ? (FeatureStatus)value : FeatureStatus.Unknown;
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            return FeatureStatus.Unknown;
        }

        private void ReportStatus(FeatureStatus status)
        {
            if (status == FeatureStatus.Unknown)
            {
                this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(FeatureError.FailedToReadFeatureStatusEnum));
                return;
            }

            this.FeatureStatusUpdated?.Invoke(this, new FeatureStatusUpdatedEventArgs(status));
        }

        /// <summary>
        /// Runs the override operation with its test state argument; true when the ECM took it.
        /// </summary>
        private bool RunOperation(int testState)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(ASCRCatalystColdSoakOverrideConstants.TestStateToken, testState);
                IGroup outParams;
                return this.dataService.ExecuteOperation(ASCRCatalystColdSoakOverrideConstants.OperationId, inputArgs, out outParams) == ASCRCatalystColdSoakOverrideConstants.OperationSuccess;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        private void EndFeature()
        {
            if (this.state != FeatureState.Running)
            {
                return;
            }

            this.state = FeatureState.Stopped;
            this.FeatureStopped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The thread of the running feature: each period the monitors and the status are read
        /// and handed to the page's thread, where a status other than active (complete, failed to
        /// complete, an abort) ends the feature. A status that could not be read leaves it running;
        /// what comes after the thread was ended is dropped.
        /// </summary>
        private void FollowFeature()
        {
            Thread self = Thread.CurrentThread;
            while (this.simulatorThread == self)
            {
                for (int waited = 0; waited < ASCRCatalystColdSoakOverrideConstants.PollingRate && this.simulatorThread == self; waited += 100)
                {
                    Thread.Sleep(100);
                }

                string[] tokens = ASCRCatalystColdSoakOverrideConstants.MonitorTokens;
                string[] values = new string[tokens.Length];
                for (int index = 0; index < tokens.Length && this.simulatorThread == self; index++)
                {
                    values[index] = this.TryReadDisplayValue(tokens[index]);
                }

                FeatureStatus status = this.simulatorThread == self ? this.TryReadStatus() : FeatureStatus.Unknown;
                this.Post(() =>
                {
                    if (this.simulatorThread != self)
                    {
                        return;
                    }

                    for (int index = 0; index < tokens.Length; index++)
                    {
                        this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(tokens[index], values[index] ?? ASCRCatalystColdSoakOverrideConstants.NotAvailable));
                    }

                    this.ReportStatus(status);
                    if (status != FeatureStatus.Active && status != FeatureStatus.Unknown)
                    {
                        this.simulatorThread = null;
                        this.EndFeature();
                    }
                });
            }
        }

        private void Post(Action action)
        {
            Control target = this.invoker;
            if (target != null && target.IsHandleCreated && !target.IsDisposed)
            {
                target.BeginInvoke((MethodInvoker)delegate { action(); });
            }
        }
    }
}
