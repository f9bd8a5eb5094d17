using System;
using System.Collections.Generic;
using System.Globalization;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using Torlalor.JALNOTEC.CNL.Navigator.Features;
using Torlalor.JALNOTEC.CNL.Work;
using Torlalor.JALNOTEC.PrelubeControl;
using WarningType = Torlalor.JALNOTEC.CNL.SpecialFeatures.WarningType;

namespace Torlalor.INSITE.PrelubeControl
{
    /// <summary>
    /// The model's other half: the prelube run on the ECM (its operation with the test state, 0
    /// start, 1 stop), the values it follows, and the members its presenter and its first half
    /// call.
    /// </summary>
    public partial class FeatureModel
    {
        /// <summary>
        /// The columns of the parameter grid: the parameter's id and the display value read last.
        /// </summary>
        private enum ParamColumn
        {
            ParameterId = 0,
            DisplayValue = 1
        }

        private const int UpdateInterval = 1000;

        private readonly System.Windows.Forms.Control invoker;
        private readonly System.Threading.Timer updateTimer;
        private readonly C1FlexGrid paramGrid = new C1FlexGrid { Cols = { Count = 2 }, Rows = { Count = 0 } };
        private FeatureLubricationStatus lubricationStatus = FeatureLubricationStatus.Unknown;
        private WarningType? warning;
        private string prelubeFeedback;
        private string oilOperationalStatus;

        /// <summary>
        /// Raised when the ECM does not take the prelube operation.
        /// </summary>
        public event RunOperationEventHandler RunOperation;

        /// <summary>
        /// Raised when the lubrication status, the oil warning or the running prelube's status
        /// changes.
        /// </summary>
        public event EventHandler<FeatureLubricationStatusUpdatedEventArgs> LubricationStatusUpdated;

        /// <summary>
        /// Runs the prelube operation with the test state 0 and follows it; a second start sends
        /// nothing. An operation the ECM does not take (or no connection) is reported through
        /// RunOperation; a status other than active ends the prelube.
        /// </summary>
        public void Start()
        {
            if (isFeatureRunning)
            {
                return;
            }
            this.updateTimer.Change(UpdateInterval, UpdateInterval);
            RunOperationEventError? error = RunPrelube(0, RunOperationEventError.StartOperationFailed);
            if (error != null)
            {
                PostRunOperation(error.Value);
                return;
            }
            isFeatureRunning = true;
            currentFeatureState = FeatureState.Running;
            UpdateFeatureModelStatus(FeatureStatus.Started);
        }

        /// <summary>
        /// Runs the prelube operation with the test state 1; a stop the ECM does not take is
        /// reported and leaves the prelube running.
        /// </summary>
        public void Stop()
        {
            if (!isFeatureRunning)
            {
                return;
            }
            RunOperationEventError? error = RunPrelube(1, RunOperationEventError.StopOperationFailed);
            if (error != null)
            {
                PostRunOperation(error.Value);
                return;
            }
            EndPrelube(FeatureStatus.Inactive);
        }

        public void StopUpdates()
        {
            this.updateTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }

        public void Release()
        {
            this.updateTimer.Dispose();
            this.invoker.Dispose();
            this.paramGrid.Dispose();
        }

        /// <summary>
        /// The lubrication status (row 0) and, when the ECM reports one, the oil warning (row 1).
        /// </summary>
        public Dictionary<IActiveValue, int> GetActiveValues()
        {
            Dictionary<IActiveValue, int> values = new Dictionary<IActiveValue, int>();
            values.Add(new ActiveValue(this.lubricationStatus), 0);
            if (this.warning != null)
            {
                values.Add(new ActiveValue(this.warning.Value), 1);
            }
            return values;
        }

        /// <summary>
        /// The lubrication status as read (Unknown for no value).
        /// </summary>
        public void SetLubricationStatus(object value)
        {
            this.lubricationStatus = value == null ? FeatureLubricationStatus.Unknown
                : (FeatureLubricationStatus)Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The prelube's status is fed back once it has run.
        /// </summary>
        public bool IsFeedbackEnabled()
        {
            return this.prelubeFeedback != null;
        }

        /// <summary>
        /// A model made without a host takes the connection of the feature's context (the old
        /// model, if any, has nothing to hand on).
        /// </summary>
        public void RefreshFromModel(FeatureContext context, IFeatureModel model)
        {
            IConnection connection = context.Connection == null ? null : context.Connection.Target as IConnection;
            if (context.Kernel != null && connection != null)
            {
                ((IECMPropertyPageHelper)this).SetKernel(RegistryKeyPath, context.Kernel,
                    connection.ConnectionId.ToString(CultureInfo.InvariantCulture), connection.Systems[0].PrimaryECUId);
            }
        }

        /// <summary>
        /// The timer's update runs on the model's thread, while the model is not released (a tick
        /// that meets the release is dropped).
        /// </summary>
        private void PostUpdate()
        {
            try
            {
                if (this.invoker.IsHandleCreated && !this.invoker.IsDisposed)
                {
                    this.invoker.BeginInvoke((Action)UpdatePrelubeMonitor);
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void SetInitialOperatorStatus()
        {
            SetOperatorStatus();
        }

        private void LogMessage(string message, MessageType type)
        {
            Logger.Log(type, GetType().Name + ": " + message);
        }

        private void LogError(string message)
        {
            LogMessage(message, MessageType.Error);
        }

        private void LogException(Exception ex)
        {
            HandleException(ex);
        }

        /// <summary>
        /// The grid row of the parameter (-1 when it has not been read).
        /// </summary>
        private void FindRowByParameterId(string parameterId, out int row)
        {
            for (row = 0; row < paramGrid.Rows.Count; row++)
            {
                if (Convert.ToString(paramGrid.GetData(row, (int)ParamColumn.ParameterId)) == parameterId)
                {
                    return;
                }
            }
            row = -1;
        }

        /// <summary>
        /// The device the prelube's parameters are defined on.
        /// </summary>
        private InSiteDevice inSiteDevice
        {
            get { return new InSiteDevice(this); }
        }

        /// <summary>
        /// Runs the prelube operation with the test state: null when the ECM took it, else the
        /// error (InformationCommunication without a connection).
        /// </summary>
        private RunOperationEventError? RunPrelube(int testState, RunOperationEventError failure)
        {
            if (Services == null)
            {
                return RunOperationEventError.InformationCommunication;
            }
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(ParameterNumbers.TestState, testState);
                IGroup outParams;
                return Services.ExecuteOperation(ParameterNumbers.PrelubeOperation, inputArgs, out outParams) == 0 ? (RunOperationEventError?)null : failure;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return failure;
            }
        }

        private void PostRunOperation(RunOperationEventError error)
        {
            RunOperationEventArgs args = new RunOperationEventArgs(error);
            if (RunOperation != null)
            {
                RunOperation(this, args);
            }
            if (ErrorOccurredInOperation != null)
            {
                ErrorOccurredInOperation(this, args);
            }
        }

        /// <summary>
        /// The prelube no longer runs: its last status is fed back, and one that prohibits or ends
        /// it (faults, engine speed, a prelube active already) is posted as a feature fault with its
        /// description.
        /// </summary>
        private void EndPrelube(FeatureStatus status)
        {
            isFeatureRunning = false;
            currentFeatureState = FeatureState.Stopped;
            this.prelubeFeedback = "Prelube_Status=" + status;
            string description = status.GetDescription();
            if (description != null && ErrorOccurred != null)
            {
                ErrorOccurred(this, new ErrorOccurredEventArgs(FeatureError.FeatureFault, description, false));
            }
            UpdateFeatureLubricationStatus(this.lubricationStatus);
            if (FeatureStopped != null)
            {
                FeatureStopped(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads the oil warning (0 none, 1 low, 2 oil change): true when it changed.
        /// </summary>
        private bool ReadWarning()
        {
            int value;
            WarningType? read = TryReadValue(ParameterNumbers.WarningStatus, out value) && value > 0 ? (WarningType?)(value - 1) : null;
            bool changed = read != this.warning;
            this.warning = read;
            return changed;
        }

        /// <summary>
        /// Posts the oil operational status when it changed: its value (update 0), or that it
        /// could not be read (update 1).
        /// </summary>
        private void UpdateOilOperationalStatus()
        {
            int value;
            string read = TryReadValue(ParameterNumbers.OilOperationalStatus, out value) ? value.ToString(CultureInfo.InvariantCulture) : null;
            if (read == this.oilOperationalStatus && read != null)
            {
                return;
            }
            this.oilOperationalStatus = read;
            if (MonitorUpdated != null)
            {
                MonitorUpdated(this, new MonitorUpdatedEventArgs(ParameterNumbers.OilOperationalStatus, read) { UpdateType = read == null ? 1 : 0 });
            }
        }

        /// <summary>
        /// Reads the parameter's raw value; its display value is kept in the parameter grid.
        /// </summary>
        private bool TryReadValue(string parameterId, out int value)
        {
            value = 0;
            try
            {
                IParameter parameter = Services.ReadParameter(Convert.ToInt32(parameterId, CultureInfo.InvariantCulture));
                if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
                {
                    return false;
                }
                int row;
                FindRowByParameterId(parameterId, out row);
                if (row == -1)
                {
                    row = paramGrid.Rows.Count;
                    paramGrid.Rows.Count = row + 1;
                    paramGrid.SetData(row, (int)ParamColumn.ParameterId, parameterId);
                }
                paramGrid.SetData(row, (int)ParamColumn.DisplayValue, parameter.DisplayValue);
                return int.TryParse(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// A value shown in the monitor grid.
        /// </summary>
        private sealed class ActiveValue : IActiveValue
        {
            public ActiveValue(object value)
            {
                Value = value;
            }

            public object Value { get; private set; }
        }

        /// <summary>
        /// The ECM the model works on, as far as the prelube's parameters are defined on it.
        /// </summary>
        private sealed class InSiteDevice
        {
            private readonly FeatureModel model;

            public InSiteDevice(FeatureModel model)
            {
                this.model = model;
            }

            /// <summary>
            /// The names and units the metadata gives the prelube's parameters, by id; false
            /// without a connection.
            /// </summary>
            public bool GetDataDefinition(out Dictionary<string, DataDefinition> dictionary)
            {
                dictionary = null;
                if (model.Services == null)
                {
                    return false;
                }
                IECU ecu = model.ECMServices.Connections.Get(model.ConnectionId).Systems[0].GetECU(model.ModuleId);
                dictionary = new Dictionary<string, DataDefinition>();
                foreach (string id in new[] { ParameterNumbers.LubricationStatus, ParameterNumbers.PrelubeStatus, ParameterNumbers.OilOperationalStatus, ParameterNumbers.WarningStatus })
                {
                    int number = Convert.ToInt32(id, CultureInfo.InvariantCulture);
                    dictionary[id] = new DataDefinition(model.ECMServices.MetadataServices.GetParameterDisplayNameInEnglish(number, ecu == null ? 0 : ecu.ECUType),
                        model.ECMServices.MetadataServices.GetUnitShortNameInEnglish(model.Services.ReadParameter(number).UnitId));
                }
                return true;
            }
        }
    }

    /// <summary>
    /// A parameter's name and units as the metadata gives them.
    /// </summary>
    public sealed class DataDefinition
    {
        public DataDefinition(string parameterText, string fullUnitsText)
        {
            ParameterText = parameterText;
            FullUnitsText = fullUnitsText;
        }

        public string ParameterText { get; private set; }

        public string FullUnitsText { get; private set; }
    }

    /// <summary>
    /// The log level the model's debug messages are written at: MessageType (171's) has no Debug,
    /// they go out as Diagnostic.
    /// </summary>
    internal static class MessageTypes
    {
        extension(MessageType)
        {
            public static MessageType Debug
            {
                get { return MessageType.Diagnostic; }
            }
        }
    }
}
