/*
 * Presents J1939 datalink messages for one module connection, passing framework calls to the model
 * and keeping the view in step with the link state. When the view loads, the connection id and
 * type are read from the shared application context, and the view is switched between its
 * connected and not-connected displays. For J1939 connections the model's datalink is started, and
 * a one-shot timer polls the communication server, re-arming itself after each check. Close stops
 * the datalink and tears the timer down, while several framework callbacks only log that their
 * event started.
 */
using System;
using System.Collections.Generic;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.AddIns.J1939DatalinkMessages.Helper;
using Torlalor.INSITE.AddIns.J1939DatalinkMessages.Model;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.AddInFramework;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.AddIns.J1939DatalinkMessages.View;
using CONMANEVENTSLib;
using System.Timers;
using Torlalor.Insite.AddIns.J1939DatalinkMessages.Helper;
using System.Windows;
using ECMSERVICESAPILib;
using PresenterContracts;
using ViewContracts;

namespace Torlalor.Insite.AddIns.J1939DatalinkMessages.Presenter
{
    [GuidAttribute("7F81E800-8E9C-439E-A585-0A91DB35E04B")]
    public partial class J1939DLMAddinPresenter : IPresenter, IViewEventListener, IModelEventListener
    {
        private IJ1939DLMAddinModel _model = null;
        private ILocalizedStringProvider _stringProvider = null;
        private Dictionary<string, DisplayParameterInformation> displayedGroupParameterDictionnary = new Dictionary<string, DisplayParameterInformation>();
        private string connectionId = string.Empty;
        /// <summary>
        /// element used to retrieve the type of the connection
        /// when the presenter is initiated
        /// </summary>
        private ConnectionTypesEnum connectionType = ConnectionTypesEnum.J1939;

        /// <summary>
        /// Last connection state seen; each timer poll is compared against it so the view and log
        /// are updated only when the state changes.
        /// </summary>
        private bool isConnected = false;
        private object pgnParameter = string.Empty;
        private object spnParameter = string.Empty;
        private bool IsViewLoaded = false;
        private System.Timers.Timer pollingTimer;
        private bool moduleInFaultMode = false;
        public J1939DLMAddinPresenter(IJ1939DLMAddinModel J1939Model)
        {
            _model = J1939Model;
        }

        private IGridView View
        {
            get; set;
        }

        void IPresenter.SetMessageId(int msg)
        {
        }

        void IPresenter.InitializeView(int hwndParent, ILocalizedStringProvider stringProvider, AddInBase addinBase)
        {
            _stringProvider = stringProvider;
        }

        void IPresenter.OnConnectionStatusChanged(string connectionId, ConnectionStatusEnum status)
        {
            LogInformation(_stringProvider.GetStringForKey("NewEventStarted", System.Reflection.Assembly.GetEntryAssembly()) + " CMSE_OnConnectionStatusChanged", MessageType.Standard);
        }

        void IPresenter.Refresh()
        {
        }

        void IPresenter.SetActiveTab(int groupNumber)
        {
        }

        void IViewEventListener.OnViewLoaded(object sender, EventArgs e)
        {
            //Starting datalink
            this.connectionId = AppContext.SharedContext.Values[ContextKeys.CurrentConnectionIdKey] as string; 
            // Unboxes the stored value, so the shared context must hold a ConnectionTypesEnum
            // under this key or the cast throws.
            this.connectionType = (ConnectionTypesEnum)AppContext.SharedContext.Values[ContextKeys.CurrentConnectionTypeKey];
            isConnected = false;

            isConnected = (bool)AppContext.AddInBase.ComServer.IsModuleConnected(connectionId);

            UpdateViewState();

            if (connectionType == ConnectionTypesEnum.J1939)
            {
                //Expecting J1939 connection between PC and module
                _model.StartJ1939Datalink();
                // AutoReset is off and OnTimedEvent re-enables the timer when it finishes, so
                // polls never overlap; a slow check just pushes the next one 250 ms past its end.
                pollingTimer = new System.Timers.Timer(250); // 1000 msec = 1 sec
                pollingTimer.Elapsed += OnTimedEvent;
                pollingTimer.AutoReset = false;
                pollingTimer.Enabled = true;
            }

            //reset value
            this.moduleInFaultMode = false;
        }

        void IModelEventListener.OnMonitorParameterValueReceived(object sender, DisplayParameterInfoEventArgs e)
        {
            LogInformation(_stringProvider.GetStringForKey("NewEventStarted", System.Reflection.Assembly.GetEntryAssembly()) + " CMSE_OnMonitorParameterValueReceived", MessageType.Standard);
        }

        void IPresenter.OnModuleCommunicationTimeout()
        {
            LogInformation(_stringProvider.GetStringForKey("NewEventStarted", System.Reflection.Assembly.GetEntryAssembly()) + " CMSE_OnModuleCommunicationTimeout", MessageType.Standard);
        }
        private void OnTimedEvent(object sender, EventArgs e)
        {
            // The local shadows the field so the fresh result can be compared with the previous
            // one. For example, field false and poll true sets the field, updates the view and
            // logs once, and a following true poll does nothing.
            bool isConnected = (bool)AppContext.AddInBase.ComServer.IsModuleConnected(connectionId);

            if (isConnected != this.isConnected)
            {
                this.isConnected = isConnected;
                UpdateViewState();
                LogInformation("isConnected = " + isConnected.ToString());
            }

            // Re-arms the one-shot timer; without this line polling would stop after the first
            // tick.
            pollingTimer.Enabled = true;
        }
        /// <summary>
        /// Use to update the view 
        /// </summary>
        private void UpdateViewState()
        {
            // Returns without effect while no view or window is attached, so a state change made
            // before then is not shown until a later change triggers another update.
            if (this.View == null || this.View.Window == null)
                return;

            // Elapsed runs on a thread-pool thread, so the view is touched only through its
            // window's dispatcher; Invoke blocks the calling thread until the UI thread has run
            // the lambda.
            this.View.Window.Dispatcher.Invoke(
                (Action)(() =>
                {
                    if (!isConnected)
                    {
                        if (this.View != null)
                        {
                            this.View.ShowMessageWhenNotConnected();
                        }
                    }
                    else
                    {
                        //case when a connection is established, it shows the view.
                        if (this.View != null)
                        {
                            this.View.ShowView();
                        }
                    }
                }));
        }
        /// <summary>
        /// Called when cancel button is clicked
        /// </summary>
        void IPresenter.Close()
        {
            LogInformation(_stringProvider.GetStringForKey("NewEventStarted", System.Reflection.Assembly.GetEntryAssembly()) + " CMSE_OnStopDataLink", MessageType.Standard);
            _model.StopJ1939Datalink();
            // The timer is created only when a J1939 view has loaded, hence the null check; the
            // handler is detached before the timer is disposed.
            if (pollingTimer != null)
            {
                pollingTimer.Stop();
                pollingTimer.Elapsed -= OnTimedEvent;
                pollingTimer.Dispose();
            }
        }
    }
}
