/*
 * Drives the table-reset page between its view and model. The constructor hooks the view's Reset
 * button, but SetModel must run before any event arrives, since it wires the model's events, the
 * string table and the error display. A reset disables the page, maps the chosen component number
 * to a ReplacementType and asks the model to reset it. Errors show either a localized popup or an
 * ECM error-table message, then re-enable the page, stop monitoring and show the status as
 * inactive. Monitor updates reach the view only for the status parameter.
 */
using System;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Localization;
using ADDINFACTORYAPILib;
using ADDINFACTORYAPILib.Interfaces;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.JALNOTEC.FuelOrTimingSystemTableReset;

namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    public class FuelOrTimingSystemTableResetPresenter : IFuelOrTimingSystemTableResetPresenter, Torlalor.JALNOTEC.FuelOrTimingSystemTableReset.IFuelOrTimingSystemTableResetPresenter
    {

        #region Fields

        private IFuelOrTimingSystemTableResetView _view;
        private IFuelOrTimingSystemTableResetModel _model;
        /// <summary>
        /// Set only by OnResourcesReloaded, so the popups that read it depend on the string table
        /// load callback having run.
        /// </summary>
        private ILocalizedStringProvider _localizedStringProvider;
        private object resources = null;
        private IErrorDisplay errorDisplay;

        #endregion //Fields

        /// <summary>
        /// The ECM the feature works on: its model's, the page's helper.
        /// </summary>
        private ECM ECM
        {
            get { return ((ECMPropertyPageHelper)_model).ECM; }
        }

        #region Constructors

        public FuelOrTimingSystemTableResetPresenter(IFuelOrTimingSystemTableResetView featureView)
        {
            _view = featureView;
            _view.ResetButtonClickedEvent += OnViewResetButtonClicked;
        }

        #endregion //Constructors

        #region SetModel
        public void SetModel(IFuelOrTimingSystemTableResetModel model)
        {
            _model = model;

            _model.MonitorUpdated += OnModelMonitorUpdated;
            _model.ErrorOccurredInOperation += OnModelErrorOccurredInOperation;
            _model.ResetFailed += OnModelResetFailed;

            // The same injected string table the model reads in Init; it feeds the error display
            // and every later provider rebuild.
            resources = SFAPI.GetParameter((int)ECMPropertyPageHelper.InjectedParameters.StringTableParameter);

            errorDisplay = ECMErrorDisplayFactory.CreateECMErrorDisplay((IDataService)resources, null);

            // Each time the string table loads, OnResourcesReloaded rebuilds the localized string
            // provider from it.
            SFAPI.SubscribeForStringTableLoad(OnResourcesReloaded);
        }

        #endregion SetModel

        #region Events

        /// <summary>
        /// The user chose a component (its table's number) and pressed Reset: the page waits while
        /// the model resets the table on the ECM.
        /// </summary>
        private void OnViewResetButtonClicked(string type)
        {
            // Disabled first so the user can't start a second reset during this one; in this class
            // only resetEnabled turns it back on.
            _view.EnableControl(false);
            _model.PerformReset(GetResetType(type));
        }

        private void OnModelErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            // The one code with its own wording; every other code is text looked up in the ECM
            // error table.
            if (e.Error == FuelOrTimingSystemTableResetConstants.IncorrectResponse)
            {
                string message = _localizedStringProvider.GetString("ResetFailed");
                string title = _localizedStringProvider.GetString("ResetFail");
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBoxIcon icon = MessageBoxIcon.Exclamation;
                _view.questionPopUp(message, title, buttons, icon);
            }
            else
            {
                string message;
                // The code's decimal text is the lookup key, e.g. error 20 looks up "20".
                message = ECM.LookUpString((Int32)ECMConstants.StringTable.Error, e.Error.ToString());
                errorDisplay.UserNotifyCommError(message, ECM, false);
            }

            // Runs after either message, so any reported error leaves the page usable again with
            // status "Inactive".
            resetEnabled();
        }

        /// <summary>
        /// Shows the same popup as the IncorrectResponse error path.
        /// </summary>
        private void OnModelResetFailed(object sender, EventArgs e)
        {
            string message = _localizedStringProvider.GetString("ResetFailed");
            string title = _localizedStringProvider.GetString("ResetFail");
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Exclamation;
            _view.questionPopUp(message, title, buttons, icon);
        }

        void OnModelMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            // Updates for any other parameter are dropped here.
            if (e.ParameterId == ResetTokens.StatusToken)
                updateStatus(e.ParamaterValue, e.ParameterId);
        }

        #endregion //Events   

        private void OnResourcesReloaded()
        {
            lock (resources)
            {
                // Rebuilding under the lock keeps reloads from overlapping while the provider is
                // swapped.
                _localizedStringProvider = ECM.NewLocalizedStringProvider(
                                           (IDataService)resources, FuelOrTimingSystemTableResetConstants.ResourceFileName);
            }
        }

        private void resetEnabled()
        {
            _view.EnableControl(true);
            _model.StopMonitoring();
            // The status shown after an error.
            updateStatus(FuelOrTimingSystemTableResetConstants.Inactive, ResetTokens.StatusToken);
        }

        private void TranslateEvent(string eventName)
        {
            eventName = (string)ECM.LookUpString((int)ECMConstants.StringTable.Error, eventName);
        }

        private void updateStatus(string status, string paramId = null)
        {
            // Only the status token reaches the view; any other id, including the default null,
            // changes nothing.
            switch (paramId)
            {
                case ResetTokens.StatusToken:
                    _view.UpdateParamValue(ResetTokens.StatusToken, status);
                    break;
            }
        }

        private ReplacementType GetResetType(string type)
        {
            // Convert.ToInt32 gives 0 for null and throws FormatException for non-numeric text.
            int typeInt = Convert.ToInt32(type);
            switch (typeInt)
            {
                // "1" selects the fuel table; every other number, such as "2" or "0", selects the
                // timing table.
                case 1:
                    return ReplacementType.FuelTable;
                default:
                    return ReplacementType.TimingTable;
            }
        }

        private void ShowMessage(string message)
        {
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Warning;
            // The popup is titled with the software feature's name.
            _view.questionPopUp(message, SFAPI.GetSoftwareFeatureName(), buttons, icon);
        }
    }
}
