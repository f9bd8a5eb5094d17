using System;
using System.Globalization;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.FuelOrTimingSystemTableReset;

namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    /// <summary>
    /// The reset: the table of the replaced component is reset on the ECM by its operation, and the
    /// feature status the ECM reports is monitored until the reset is complete or refused. The
    /// model's events reach the page on the thread that started the monitoring (the page's),
    /// through a control of that thread.
    /// </summary>
    public partial class FuelOrTimingSystemTableResetModel
    {
        private Control marshal;
        private object kernel;

        #region Events

        public event EventHandler ResetFailed;

        /// <summary>
        /// Fired when the ECM reports the component reset complete.
        /// </summary>
        public event EventHandler PerformCompleted
        {
            add { performCompleted += value; }
            remove { performCompleted -= value; }
        }

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated
        {
            add { monitorUpdated += value; }
            remove { monitorUpdated -= value; }
        }

        #endregion //Events

        #region Methods

        /// <summary>
        /// Resets the table on the ECM. The ECM must enable the reset and let the user select it
        /// (else ResetFailed, and nothing is sent); its operation takes the replacement type. Once
        /// the ECM took it, the feature status is monitored until the ECM reports the reset
        /// complete (then the key off message) or refused for engine or vehicle speed (then
        /// IncorrectResponse). A read or an operation that fails is reported with its error code.
        /// </summary>
        public void PerformReset(ReplacementType type)
        {
            try
            {
                IParameter enable = Services.ReadParameter(int.Parse(ResetTokens.FuelOrTimingSystemTableResetEnable, CultureInfo.InvariantCulture));
                IParameter userSelectable = Services.ReadParameter(int.Parse(ResetTokens.FuelOrTimingSystemTableResetUserSelectable, CultureInfo.InvariantCulture));
                if (enable.LastReadStatus != ECMServicesErrorCodes.NoError || userSelectable.LastReadStatus != ECMServicesErrorCodes.NoError)
                {
                    OnErrorOccurredInOperation((int)ErrorMessageIDs.FailedToReadParameterData);
                    return;
                }
                if (Convert.ToInt32(enable.RawValue) != 1 || Convert.ToInt32(userSelectable.RawValue) != 1)
                {
                    ResetFailed?.Invoke(this, EventArgs.Empty);
                    return;
                }

                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(ResetTokens.ReplacementTypeToken, (int)type);
                IGroup outParams;
                int response = Services.ExecuteOperation(FuelOrTimingSystemTableResetConstants.OperationID, inputArgs, out outParams);
                if (response != FuelOrTimingSystemTableResetConstants.OperationSuccess)
                {
                    OnErrorOccurredInOperation(FuelOrTimingSystemTableResetConstants.IncorrectResponse);
                    return;
                }
            }
            catch (ECMServicesException ex)
            {
                HandleException(ex);
                OnErrorOccurredInOperation((int)ex.ErrorCode);
                return;
            }

            // Only statuses read after the ECM took the reset end it.
            lock (lockObject)
            {
                isResetActive = true;
            }
            StartMonitoring();
        }

        /// <summary>
        /// Whether the feature's connection is an open simulator connection.
        /// </summary>
        public bool CheckSimulatorConnection()
        {
            IConnection connection = ECMServices == null ? null : ECMServices.Connections.Get(ConnectionId);
            return connection != null && connection.IsConnected && connection.ConnectionType == ConnectionType.Simulator;
        }

        public void StopMonitoring()
        {
            if (monitorManager != null)
            {
                monitorManager.GetMonitor(ResetTokens.StatusToken).Stop();
            }
        }

        /// <summary>
        /// Asks the user to turn the key off and on again, which completes the reset.
        /// </summary>
        public void ShowKeyOffMessage()
        {
            ILocalizedStringProvider strings = ECM.NewLocalizedStringProvider((ADDINFACTORYAPILib.Interfaces.IDataService)resources, FuelOrTimingSystemTableResetConstants.ResourceFileName);
            ShowMessageBox(string.Format(CultureInfo.CurrentCulture, strings.GetString("KeyOffMessage"), FuelOrTimingSystemTableResetConstants.KeyMessageTime));
        }

        /// <summary>
        /// Keeps the kernel of the shell, which closes it.
        /// </summary>
        public void SetKernel(object kernel)
        {
            this.kernel = kernel;
        }

        /// <summary>
        /// Starts monitoring the feature status; its values reach the page on this thread.
        /// </summary>
        private void StartMonitoring()
        {
            if (marshal == null)
            {
                marshal = new Control();
                marshal.CreateControl();
            }
            monitorManager.DataChanged -= MonitorDataChangedEvent;
            monitorManager.DataChanged += MonitorDataChangedEvent;
            monitorManager.GetMonitor(ResetTokens.StatusToken).Start(FuelOrTimingSystemTableResetConstants.MonitorPollingRate, FuelOrTimingSystemTableResetConstants.MonitorUpdateRate);
        }

        /// <summary>
        /// A new feature status: its text (the display value the metadata gives) goes to the page.
        /// </summary>
        private void MonitorDataChangedEvent(object sender, MonitorDataChangedEventArgs e)
        {
            string status = null;
            try
            {
                IParameter parameter = Services.ReadParameter(int.Parse(ResetTokens.StatusToken, CultureInfo.InvariantCulture));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    status = parameter.DisplayValue;
                }
            }
            catch (ECMServicesException ex)
            {
                HandleException(ex);
            }
            Dispatch(() => StatusRead(status));
        }

        /// <summary>
        /// Shows the status; a reset ends when the ECM reports it complete or refused. A status
        /// that cannot be read stops the monitoring and is reported.
        /// </summary>
        private void StatusRead(string status)
        {
            if (status == null)
            {
                StopMonitoring();
                EndReset();
                OnErrorOccurredInOperation((int)ErrorMessageIDs.FailedToReadFeatureStatusEnum);
                return;
            }

            monitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(ResetTokens.StatusToken, status));

            bool complete = status == FuelOrTimingSystemTableResetConstants.ComponentResetComplete;
            bool refused = status == FuelOrTimingSystemTableResetConstants.EngineSpeedDetected
                || status == FuelOrTimingSystemTableResetConstants.VehicleSpeedDetected;
            if ((complete || refused) && EndReset())
            {
                StopMonitoring();
                if (complete)
                {
                    performCompleted?.Invoke(this, EventArgs.Empty);
                    ShowKeyOffMessage();
                }
                else
                {
                    OnErrorOccurredInOperation(FuelOrTimingSystemTableResetConstants.IncorrectResponse);
                }
            }
        }

        /// <summary>
        /// Ends the reset; whether one was active.
        /// </summary>
        private bool EndReset()
        {
            lock (lockObject)
            {
                bool wasActive = isResetActive;
                isResetActive = false;
                return wasActive;
            }
        }

        /// <summary>
        /// Runs the action on the page's thread, the one that started the monitoring (at once
        /// where there is none, or once the model is unloaded).
        /// </summary>
        private void Dispatch(Action action)
        {
            Control target = marshal;
            if (target != null && target.IsHandleCreated && !target.IsDisposed)
            {
                target.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        #endregion //Methods

        #region Connection Events

        /// <summary>
        /// The connection is lost: the monitoring stops, and a reset under way is reported failed.
        /// </summary>
        public void ConnectionInterrupted()
        {
            Dispatch(() =>
            {
                StopMonitoring();
                if (EndReset())
                {
                    OnErrorOccurredInOperation(FuelOrTimingSystemTableResetConstants.FailedToMonitor);
                }
            });
        }

        /// <summary>
        /// The connection is back: the page shows the feature status again.
        /// </summary>
        public void ConnectionRestored()
        {
            Dispatch(StartMonitoring);
        }

        #endregion //Connection Events
    }
}
