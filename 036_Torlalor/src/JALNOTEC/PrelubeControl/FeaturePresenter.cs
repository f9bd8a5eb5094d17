/*
 * Connects a feature view to a feature model. It subscribes to the model's error, run-operation,
 * lubrication-status and monitor events and turns each event into captions, button states, grid
 * rows and feedback strings on the view. The expected order is: construct with the view, call
 * SetModel, then LoadUIPage, then Init with the kernel, then StartFeature or StopFeature, and
 * finally Unload. Init places the string provider and the kernel connection in the shared
 * Helper.Context, which the start, stop and unload paths read later. Init also hooks connection
 * changes so that communication starts when the connection comes up and stops when it drops.
 */
using C1.Win.C1FlexGrid;
using ECMSERVICESAPILib;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
#region Reference Microsoft / Torlalor Namespaces
using Torlalor.INSITE.PrelubeControl;
using Torlalor.JALNOTEC.CNL.Communications;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Help;
using Torlalor.JALNOTEC.CNL.Instruments;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.CNL.Navigator.Features;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.CNL.Work;
using Torlalor.JALNOTEC.MessageLogger;
using WarningType = Torlalor.JALNOTEC.CNL.SpecialFeatures.WarningType;
#endregion

namespace Torlalor.JALNOTEC.PrelubeControl
{
    public partial class FeaturePresenter :
        IFeaturePresenter
    {
        private IFeatureView featureView;
        /// <summary>
        /// May be null. SetModel assigns it, StartFeature creates one when it is still null, and
        /// Unload releases it and sets it back to null.
        /// </summary>
        private IFeatureModel featureModel;
        private ILocalizedStringProvider stringProvider;
        private object kernel;
        private IErrorDisplay errorDisplay;
        /// <summary>
        /// Holds the message of a failure raised while the constructor initializes the view.
        /// </summary>
        private String errorMessage;
        private String statusText;
        private String detailText;
        /// <summary>
        /// StopFeature stops the model and disconnects only when the live connection's type equals
        /// this value, which starts as the enum's default.
        /// </summary>
        private ConnectionTypesEnum connectionType =
            default(ConnectionTypesEnum);
        /// <summary>
        /// Static reference to the most recently constructed presenter.
        /// </summary>
        internal static FeaturePresenter instance;

        public FeaturePresenter(IFeatureView featureView)
        {
            // Assigned outside the try, so the static reference is set even when view
            // initialization throws.
            instance = this;

            try
            {
                this.featureView = featureView;
                this.featureView.Initialize(this, new EventArgs());
            }
            catch (Exception exception)
            {
                // When the exception wraps another one, the inner message is logged instead of the
                // wrapper's, so the root cause is recorded.
                this.errorMessage = (exception.InnerException ?? exception).Message;
                EventLogger.LogMessage(this, MessageType.Error, this.errorMessage);
            }
        }

        /// <summary>
        /// Call this before LoadUIPage, because LoadUIPage subscribes to the model stored here.
        /// </summary>
        public void SetModel(IFeatureModel featureModel) =>
            this.featureModel = featureModel;

        public void LoadUIPage()
        {
            try
            {
                // If no model has been set, this line throws and the empty catch leaves every
                // handler unattached, including the view's StatusReset. Calling this method twice
                // attaches each handler twice, so each event is then handled twice.
                this.featureModel.ErrorOccurred += this.OnErrorOccurred;
                this.featureModel.RunOperation += new RunOperationEventHandler(this.OnRunOperation);
                this.featureModel.LubricationStatusUpdated += this.OnLubricationStatusUpdated;
                this.featureModel.MonitorUpdated += this.OnMonitorUpdated;
                this.featureView.StatusReset += this.OnStatusReset;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="regKeyPath">注册表路径</param>
        /// <param name="kernel">执行对象</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            // The texts take the argument's culture; an argument that is no culture gives the user's.
            this.stringProvider =
                LocalizedStringProviderFactory.Create(
                    LocalizedStringProvider.FromResourceManager(
                        Helper.ResourceName,
                        this.GetType().Assembly), errorDisplayValue as CultureInfo);

            // The error source has these diagnostic strings added from this assembly's resources
            // before the error display is built on top of it.
            ErrorSource errorSource = ErrorSource.Create(ConsoleDevice.Connected);
            DiagnosticsErrorStringProvider.ExtendErrorStrings(errorSource,
                new AssemblyResourceManager(this.GetType().Assembly), Helper.ResourceName);

            this.errorDisplay =
                ErrorDisplayFactory.Create(errorSource, this.stringProvider,
                    (ushort)KernelConnection.GetProductId()).WithDefaultView();

            // The view receives the same error display and string provider. Init has no try block,
            // so a failure here, such as the resource manager not being an
            // AssemblyResourceManager, propagates to the caller.
            this.featureView.SetErrorDisplay(this.errorDisplay);
            this.featureView.SetStringProvider(this.stringProvider);
            HelpFile.LoadHelpFile((AssemblyResourceManager)this.featureView.GetResourceManager(Helper.ResourceName));

            this.kernel = kernel;
            // Helper.Context is shared state. StartFeature, StopFeature, Unload and the
            // Helper.GetString lookups all read the provider and connection stored here.
            Helper.Context.StringProvider = this.stringProvider;
            KernelConnection kernelConnection = new KernelConnection(kernel);
            Helper.Context.Connection = kernelConnection;

            // Connection changes are followed only when the connection implements IConnectNotifier
            // and its Delegate is an IDelegate. The lambda captures both, so the connection's
            // target is reused on every reconnect.
            if (kernelConnection is IConnectNotifier &&
                kernelConnection.Delegate is IDelegate)
            {
                IConnectNotifier eventAggregator = kernelConnection as IConnectNotifier;
                IDelegate connectEvent = kernelConnection.Delegate as IDelegate;
                eventAggregator.ConnectionChanged += (s, e) =>
                {
                    switch (e.EventType)
                    {
                        case ConnectionEventType.Connected:
                            try
                            {
                                // A J_K connection skips starting communication and leaves the
                                // communicating flag as it was. Any other type sets the flag to
                                // whether StartCommunication succeeded. An exception is swallowed,
                                // which also leaves the flag unchanged.
                                if (kernelConnection.ConnectionType !=
                                    ECMSERVICESAPILib.ConnectionTypesEnum.XNL_CONNECTION_J_K)
                                {
                                    if (!StartCommunication(connectEvent.Target))
                                        kernelConnection.SetCommunicating(false);
                                    else
                                        kernelConnection.SetCommunicating(true);
                                }
                            }
                            catch (Exception) { }
                            break;

                        case ConnectionEventType.Disconnected:
                            // A disconnect always stops communication and clears the flag. This
                            // branch has no try, so an exception here reaches whatever raised
                            // ConnectionChanged.
                            StopCommunication();
                            kernelConnection.SetCommunicating(false);
                            break;
                    }
                };
            }
        }

        /// <summary>
        /// 开始运行
        /// </summary>
        public void StartFeature()
        {
            try
            {
                try
                {
                    // The type is read before communication is attempted. If the start fails, the
                    // type is replaced with XNL_MAX_CONNECTION_TYPES, which is not J_K, so the
                    // model still starts. For example, a failed start on a J_K link becomes MAX
                    // and the model starts, while a successful start on J_K skips it.
                    ConnectionTypesEnum currentConnectionType = Helper.Context.Connection.ConnectionType;
                    if (!StartCommunication(Helper.Context.Connection.DefaultTarget))
                        currentConnectionType = ConnectionTypesEnum.XNL_MAX_CONNECTION_TYPES;

                    if (currentConnectionType != ECMSERVICESAPILib.ConnectionTypesEnum.XNL_CONNECTION_J_K)
                    {
                        // This branch runs only while featureModel is null, so RefreshFromModel
                        // receives null as the previous model. The new model is stored only after
                        // it has been refreshed from the shared context.
                        if (this.featureModel == null)
                        {
                            var model = this.CreateModel();
                            model.RefreshFromModel(
                                Helper.Context,
                                this.featureModel);
                            this.featureModel = model;
                        }
                        this.featureModel.Start();
                    }
                }
                catch (Exception) { }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 停止运作
        /// </summary>
        public void StopFeature()
        {
            try
            {
                // StopUpdates swallows its own exceptions, so the communicating flag is cleared
                // even if stopping updates fails.
                StopUpdates();
                Helper.Context.Connection.SetCommunicating(false);

                if (this.connectionType ==
                    Helper.Context.Connection.ConnectionType)
                {
                    this.featureModel.Stop();
                    Helper.Context.Connection.Disconnect();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 运行模块终止
        /// </summary>
        public void Unload()
        {
            try
            {
                try
                {
                    // Handlers are detached before Release, and the field is then cleared, so a
                    // later StartFeature builds a fresh model.
                    if (this.featureModel != null)
                    {
                        StopUpdates();
                        Helper.Context.Connection.SetCommunicating(false);
                        this.featureModel.Stop();

                        this.featureModel.ErrorOccurred -= this.OnErrorOccurred;
                        this.featureModel.RunOperation -= this.OnRunOperation;
                        this.featureModel.LubricationStatusUpdated -= this.OnLubricationStatusUpdated;
                        this.featureModel.MonitorUpdated -= this.OnMonitorUpdated;
                        this.featureView.StatusReset -= this.OnStatusReset;
                        this.featureModel.Release();
                        this.featureModel = null;
                    }

                    // These are cleared even when no model was loaded. Helper.Context.Connection
                    // stays set, and the view is closed last.
                    Helper.Context.StringProvider = null;
                    Helper.Context.Kernel = null;
                    this.featureView.Close();
                }
                catch (Exception) { }
            }
            catch (Exception) { }
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            try
            {
                // The caption defaults to the event's own message. FeatureMinimumDefaultActiveTime
                // swaps in a localized caption but keeps the Normal state.
                // PrelubeOilChangeRequired keeps the caption but adds the oil-change image and
                // Warning. FeatureFault only switches to Warning.
                string caption = e.ErrorMessage;
                FeatureButtonState state = FeatureButtonState.Normal;
                Image icon = null;

                switch (e.Error)
                {
                    case FeatureError.FeatureVehicleNotSupported:
                        caption = Helper.GetString(FeatureStrings.StringId.VehicleNotSupported);
                        state = FeatureButtonState.Warning;
                        break;

                    case FeatureError.FeatureUnits:
                        caption = Helper.GetString(FeatureStrings.StringId.UnitsNotSupported);
                        state = FeatureButtonState.Warning;
                        break;

                    case FeatureError.FeatureMinimumDefaultActiveTime:
                        caption = Helper.GetString(FeatureStrings.StringId.MinimumDefaultActiveTime);
                        break;

                    case FeatureError.PrelubeOilChangeRequired:
                        icon = this.featureView.GetWarningImage(WarningType.OilChange, false);
                        state = FeatureButtonState.Warning;
                        break;

                    case FeatureError.FeatureFault:
                        state = FeatureButtonState.Warning;
                        break;
                }

                // The error value is passed as an integer message id; any error not listed above
                // shows its raw message with a Normal state.
                this.featureView.ShowFeatureMessage((int)e.Error, caption,
                    state, icon, e.ShowDetails);
            }
            catch (Exception ex)
            {
                EventLogger.LogMessage(this, MessageType.Error, ex.ToString());
            }
        }

        /// <summary>
        /// 运行
        /// </summary>
        private void OnRunOperation(object sender, RunOperationEventArgs e)
        {
            try
            {
                FeatureButtonState state = FeatureButtonState.Normal;

                // Only InformationCommunication also raises a localized communication error and a
                // Warning state. Every error then shows its description, or an empty caption when
                // it has none.
                switch (e.Error)
                {
                    case RunOperationEventError.InformationCommunication:
                        state = FeatureButtonState.Warning;
                        this.featureView.ShowError(
                            this.stringProvider.GetString((System.Enum)FeatureStrings.StringId.CommunicationError));
                        break;
                }

                this.featureView.ShowFeatureMessage((int)e.Error, e.Error.GetDescription() ?? string.Empty, state, null, false);
            }
            catch (Exception arg)
            {
                EventLogger.LogMessage(this, MessageType.Error, arg.ToString());
            }
        }

        /// <summary>
        /// 运行状态更新
        /// </summary>
        private void OnStatusUpdated(object sender, FeatureStatusUpdatedEventArgs e)
        {
            // The dictionary maps each active value to its grid row, and column 0 receives the
            // value. The warning text is set once per row, so the text left showing comes from the
            // last row enumerated.
            this.errorDisplay.ClearErrorDisplay();
            Dictionary<IActiveValue, int> activeValues = this.featureModel.GetActiveValues();
            this.featureView.SetRowCount(activeValues.Count);
            foreach (IActiveValue current in activeValues.Keys)
            {
                object value = current.Value;
                this.featureView.SetRowValue(activeValues[current], 0, value);
                string warningText = this.GetWarningText(this.featureView.GetRowData(activeValues[current]));
                this.featureView.SetWarningText(warningText);
            }

            // A status of 0 gives a Normal button. Any other value, say 3, shows the description
            // of FeatureError 3 with a Warning state.
            int num = (int)e.Status;
            this.featureView.SetStatus(((FeatureError)num).GetDescription() ?? string.Empty,
                num == 0 ? FeatureButtonState.Normal : FeatureButtonState.Warning);
        }

        /// <summary>
        /// 润滑状态更新
        /// </summary>
        private void OnLubricationStatusUpdated(
            object sender,
            FeatureLubricationStatusUpdatedEventArgs e)
        {
            ECMParameterGroup parameterGroup;
            // The lubrication status parameter is read from the ECM with a single string argument.
            // The first result is handed to the model before the active values are collected
            // below.
            ParameterFactory.Create(ParameterNumbers.LubricationStatus, out parameterGroup);
            ECMParameterGroup[] parameterGroups = new ECMParameterGroup[1]
            {
                parameterGroup
            };
            Core instance = Core.Instance;
            object[] parameters1 = new object[1] { "16" };
            this.featureModel.SetLubricationStatus(instance.ReadParameters(parameterGroups, (OverrideParameter[])null, parameters1)[0]);
            this.errorDisplay.ClearErrorDisplay();

            Dictionary<IActiveValue, int> activeValues =
                this.featureModel.GetActiveValues();
            this.featureView.SetRowCount(activeValues.Count);

            foreach (var activeValue in activeValues.Keys)
            {
                object value =
                    activeValue.Value;
                this.featureView.SetRowValue(
                    activeValues[activeValue], 0, value);
                string warningText =
                    this.GetWarningText(
                        this.featureView.GetRowData(activeValues[activeValue]));
                this.featureView.SetWarningText(warningText);
            }

            int status = (int)e.Status;
            this.featureView.SetStatus(
                ((FeatureError)status)
                    .GetDescription() ?? string.Empty,
                status == 0 ? FeatureButtonState.Normal : FeatureButtonState.Warning);

            // The event's feedback reaches the view only while the model reports feedback as
            // enabled.
            if (!this.featureModel.IsFeedbackEnabled())
                return;

            this.featureView.ProcessInternalFeedback(e.Feedback);
        }

        /// <summary>
        /// 监控更新
        /// </summary>
        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            switch (e.UpdateType)
            {
                // A value that parses to exactly 10.0 sends status 1, any other number sends 0,
                // and text that fails to parse sends nothing. For example, "10" gives 1 and "9.5"
                // gives 0. Parsing uses the current culture.
                case 0:
                    if (double.TryParse(e.Value, out double result))
                        this.featureView.ProcessInternalFeedback("Oil_Operational_Status=" + (result == 10.0 ? 1 : 0));
                    break;

                // This sends two fixed feedback strings. Update types other than 0 and 1 are
                // ignored.
                case 1:
                    this.featureView.ProcessInternalFeedback("Oil_Operational_Status=0");
                    this.featureView.ProcessInternalFeedback("Pre:L_Re:quired=101");
                    break;
            }
        }

        /// <summary>
        /// Clears the status text and returns the button to Normal when the view asks for a reset.
        /// </summary>
        private void OnStatusReset(object sender, EventArgs e) =>
            this.featureView.SetStatus(string.Empty, FeatureButtonState.Normal);

        /// <summary>
        /// Reads the warning status parameter, this time with no extra arguments. Only when the
        /// first result is a WarningType does it show message id 100 with the matching image. Any
        /// other result, and any exception, shows nothing.
        /// </summary>
        private void ShowWarning()
        {
            try
            {
                ECMParameterGroup warningGroup;
                ParameterFactory.Create(
                    ParameterNumbers.WarningStatus,
                    out warningGroup);

                ECMParameterGroup[] warningGroups =
                    new ECMParameterGroup[1] { warningGroup };

                object obj = Core.Instance.ReadParameters(
                    warningGroups,
                    null,
                    new object[0])[0];

                if (obj is WarningType warningType)
                {
                    Image warningImage =
                        this.featureView.GetWarningImage(
                            warningType,
                            false);

                    this.featureView.ShowFeatureMessage(
                        100,
                        FeatureStrings.GetString(
                            FeatureStrings.StringId.WarningMessage),
                        FeatureButtonState.Warning,
                        warningImage,
                        false);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Only Low and OilChange yield text, looked up with the enum value itself as the string
        /// key. Other warning types, and row data that is not a WarningType, give an empty string.
        /// </summary>
        private string GetWarningText(object obj)
        {
            string result = string.Empty;

            if (obj is WarningType warningType)
            {
                switch (warningType)
                {
                    case WarningType.Low:
                    case WarningType.OilChange:
                        result = this.stringProvider.GetString((System.Enum)warningType);
                        break;
                }
            }

            return result;
        }

        private void StopUpdates()
        {
            // With no model, the first call throws and the catch also skips the status reset, so
            // the view's status text stays as it was.
            try
            {
                this.featureModel.StopUpdates();
                this.featureView.SetStatus(string.Empty,
                    FeatureButtonState.Normal);
            }
            catch (Exception) { }
        }
    }
}
