using Torlalor.INSITE.CNL.BackOfficeHelper;
using Torlalor.INSITE.CNL.CalibrationProvider.Helpers;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Localization.Helpers;
using Torlalor.INSITE.CNL.ProxySettingsManager;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace Torlalor.INSITE.CNL.CalibrationProvider
{
    /// <summary>
    /// ManageESNUI will provide the functionality to handle the Mangage ESN Request to Post, Close and Load ESN details 
    /// </summary>
    public partial class ManageESN : Window
    {
        private ManageESNViewModel _currentESN;
        private ObservableCollection<ManageESNViewModel> _manageESNViewModel;
        private BackOfficeLibClient _backOfficeClient;
        private List<ManagedEcmService> _ecmServices;
        private ErrorWarningPopUp _errorWarningPopUp;
        private string _userDetails;
        private bool _isApprover;
        private bool _isDataChanged;
        private CalibrationRequest _calibrationRequest;
        private string _languageCode;
        private string _clientId;
        private string _clientSecret;
        private bool _isGlobalUser;
        /// <summary>
        /// Current esn could be null
        /// </summary>
        public ManageESNViewModel CurrentESN
        {
            get { return _currentESN; }
            set { _currentESN = value; }
        }
        /// <summary>
        /// Saves List of asconds and its server status
        /// </summary>
        public ObservableCollection<ManageESNViewModel> manageESNViewModel
        {
            get { return _manageESNViewModel; }
            set
            {
                _manageESNViewModel = value;
            }
        }

        /// <summary>
        /// Mange ESN Constructor
        /// </summary>
        /// <param name="selectedECMCode">string object user can select an ECM code</param>
        /// <param name="client_id">User Id</param>
        /// <param name="client_secret">Secret</param>
        /// <param name="resources">Resources</param>
        /// <param name="isGlobalUser">Bool Object defines the global or user type</param>
public ManageESN(string selectedECMCode, string client_id, string client_secret, string resources, bool isGlobalUser)
{
InitializeComponent();
  InitialSettings(selectedECMCode);
  manageESNViewModel = new ObservableCollection<ManageESNViewModel>();
  // The collection must exist before GetESNdata runs, because every converted row is added to it;
  // InitializeComponent must come first because InitialSettings touches named controls.
  GetESNdata(client_id, client_secret, resources, isGlobalUser);
}
        /// <summary>
        /// Sets the defult properties for Manage ESN data grid display
        /// </summary>
        private void InitialSettings(string selectedECMCode)
{
  _eCMCode.Text = selectedECMCode;
  // The ECM code comes from the caller and is locked so the rows stay tied to it.
  // NewEsnReasonBox_Selected unlocks it only when the text is empty.
  _eCMCode.IsEnabled = false;
  _manageESNDiscription.Text = "";
  _manageESNDiscription.Focus();
}
        private void FetchEsnDetails() {
GetEsn();
        }
        /// <summary>
        /// Converts the esn model as view data model
        /// </summary>
        /// <param name="esn">Esn contains data about the esn</param>
        /// <param name="ecmTitle">Contains the description about the ecmTitle</param>
        /// <param name="ecmcode">ecmcode is a short description about the esn</param>
        /// <param name="ecmTypeApplicationName">ecmTypeApplication contains values about the Ecmdata</param>
        /// <param name="status">Status is the binary value</param>
        /// <param name="hasCalibration">Contains value about the calibration</param>
        private void ConvertESNModelAsViewDataModel(ManagedESNData esn, string ecmTitle, string ecmcode, string ecmTypeApplicationName, bool status, bool hasCalibration)
        {
            ManageESNViewModel tempViewData = new ManageESNViewModel();
            tempViewData.ESN = esn.ESN.ToString();
            tempViewData.DateCreated = (esn.DateCreated).ToString(BackOfficeConstants.AdministratorDataFormatWithoutTime);
            // DateCreated is formatted without time, but DateApproved uses the default ToString,
            // so its text depends on the current culture and includes the time.
            tempViewData.DateApproved = (esn.DateApproved != null) ? (esn.DateApproved).ToString() : null;
            tempViewData.ApprovedBy = (esn.ApprovedBy != null) ? esn.ApprovedBy : string.Empty;
            tempViewData.Description = esn.Description != null ? esn.Description : StringConstants.Empty;
            // Only "U" and "A" map to localized text. Null or any other status code shows as
            // empty.
            tempViewData.ApprovalStatus = esn.ApprovalStatus != null && esn.ApprovalStatus.Equals("U")  ? _languageCode.GetLocalizeString(LocalizationConstants.ESNAdministratorStatusUnapproved): esn.ApprovalStatus != null && esn.ApprovalStatus.Equals("A") ? _languageCode.GetLocalizeString(LocalizationConstants.ESNAdministratorStatusApproved) : StringConstants.Empty;
            tempViewData.IsApproved = status;
            ManageESNViewModel.ReasonItem item = GetEsnReasonItem(esn.ReasonCode);
            // GetEsnReasonItem returns null when no combo box entry has this code, and the raw
            // code is then shown. Entries not yet in _manageReasonComboBox are never found.
            tempViewData.ReasonCode = item != null ? item.ToString() : esn.ReasonCode;
            item = null;
            tempViewData.ECM_Title = ecmTitle;
            tempViewData.ECM_Code = ecmcode;
            tempViewData.ECM_Type_Appl_name = ecmTypeApplicationName;
            tempViewData.HasCalibration = hasCalibration;
            tempViewData.HasOffline = esn.HasOffline;
            manageESNViewModel.Add(tempViewData);
        }

        /// <summary>
        /// Gets the Reason code item description
        /// </summary>
        /// <param name="reasonCode"></param>
        /// <returns></returns>
        private ManageESNViewModel.ReasonItem GetEsnReasonItem(string reasonCode)
        {
            // The typed foreach casts each entry, so the combo box may hold only ReasonItem
            // objects; anything else throws InvalidCastException. The first match wins when codes
            // repeat.
            foreach (ManageESNViewModel.ReasonItem item in _manageReasonComboBox.Items)
            {
                if (item.ReasonCode == reasonCode)
                {
                    return item;
                }
            }

            return null;
        }

        private string getReasonDescription(int reasonCode)
        {
            string description = StringConstants.Empty;

            // Codes 1 to 4 have their own text. Every other value, including 0 and negatives, gets
            // the power failure text, the same as code 1.
            switch (reasonCode)
            {
                case 1:
                    description = _languageCode.GetLocalizeString(LocalizationConstants.ApproveESNPowerFailure);
                    break;

                case 2:
                    description = _languageCode.GetLocalizeString(LocalizationConstants.ApproveESNWithdrawnfromIFM);
                    break;

                case 3:
                    description = _languageCode.GetLocalizeString(LocalizationConstants.ApproveESNOriginalShipment);
                    break;

                case 4:
                    description = _languageCode.GetLocalizeString(LocalizationConstants.ApproveESNMotherBoard);
                    break;

                default:
                    description = _languageCode.GetLocalizeString(LocalizationConstants.ApproveESNPowerFailure);
                    break;
            }

            return description;
        }
        /// <summary>
        /// Get Method to get call the web service InfoServiceAPI with parameters and populate the Data Grid
        /// </summary>
        private void GetEsn()
{
  LoadingPopup.Visibility = Visibility.Visible;
  BackgroundWorker getManageESNBW = new BackgroundWorker();
  getManageESNBW.WorkerSupportsCancellation = false;
  getManageESNBW.WorkerReportsProgress = false;
  getManageESNBW.DoWork += new DoWorkEventHandler(((s, args) =>
                                            {
                                                try
                                                {
                                                    // DoWork runs on a thread-pool thread, so any UI
                                                    // access from here on must go through the
                                                    // Dispatcher. Exceptions are rethrown to the worker,
                                                    // and finally still runs.
                                                    GetEsnFromServerAsync();
}
                                                catch
                                                {
                                                    throw;
                                                    
                                                }
                                                finally
                                                {
                                                    // The finally block hides the loading popup on
                                                    // success and on failure. The Dispatcher hop is
                                                    // needed because this thread does not own
                                                    // LoadingPopup.
                                                    Dispatcher.Invoke(() =>
                                                    {
                                                        LoadingPopup.Visibility = Visibility.Collapsed;
});
                                                }
                                            }));
  getManageESNBW.RunWorkerCompleted += new RunWorkerCompletedEventHandler(((sender, e) =>
                                                            {
                                                                // RunWorkerCompleted runs on the thread that started
                                                                // the worker. A worker error clears the current
                                                                // selection.
                                                                if (e.Error != null)
                                                                {
                                                                    _currentESN = null;
                                                                }
                                                            }));
  getManageESNBW.RunWorkerAsync();
}

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
{
                // Errors while updating the save button are logged as a warning, so they do not
                // reach the property setter that raised the event.
                SaveButtonEnable();
}
            catch (Exception ex)
            {
LogMessageToMessageLogger("Warning", ex.Message, ex.StackTrace);
            }
        }
        /// <summary>
        /// Method to Save the ESN for POST
        /// </summary>
        /// <param name="sender"> Object from the calling window</param>
        /// <param name="e"> Event arguments</param>
        private void SaveESN(object sender, RoutedEventArgs e)
        {
  // The loading popup is shown before posting so the user sees that the save is in progress.
  LoadingPopup.Visibility = Visibility.Visible;
  PostESN();
}
        /// <summary>
        /// Query and gets the HAS Calibration and Offline data from EcmService
        /// </summary>
        /// <param name="lstEcmAuthRequests">list of Ecm Authentication</param>
        private void CIB_Organism_List(List<ManagedResponseOfflineApproval> lstEcmAuthRequests)
        {
            foreach (ManageESNViewModel viewModelData in manageESNViewModel)
                    {
                    try
                    {
                        // ESNs are matched by exact, case-sensitive string equality. With no match
                        // FirstOrDefault gives null, so the next line throws; that throw, or a
                        // null list, lands in the catch below.
                        ManagedResponseOfflineApproval item = lstEcmAuthRequests.FirstOrDefault(x => x.ESN == viewModelData.ESN);
                        viewModelData.HasCalibration = item.HasCalibration;
                        viewModelData.HasOffline = item.HasOffline;
                    }
                    catch 
                    {
                        // A row with no usable response gets both flags reset to false rather than
                        // keeping the values copied from the ESN data.
                        viewModelData.HasCalibration = false;
                        viewModelData.HasOffline = false;
                        continue;
                    }                               
                }               
        }

        /// <summary>
        /// Event raised when a combo box has been selected
        /// </summary>
        /// <param name="sender">object from the calling window</param>
        /// <param name="e">Event arguments</param>
        private void NewEsnReasonBox_Selected(object sender, RoutedEventArgs e)
{
            // The box is enabled only when no ECM code is set; a non-empty code keeps it
            // read-only.
            _eCMCode.IsEnabled = string.IsNullOrEmpty(_eCMCode.Text) ? true : false;
        }

        /// <summary>
        /// Button click event 
        /// </summary>
        /// <param name="sender">object from the calling window</param>
        /// <param name="e">Event arguments</param>
        private void _ECM_TypeClick(object sender, RoutedEventArgs e)
        {
            _esnDataGrid.Focus();
        }
    }
}
