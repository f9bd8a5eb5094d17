/*
 * Links a special features view to its model for standby engine usage monitoring. It relays view
 * clicks and model errors, and copies parameter display values from the model's ECM parameter map
 * into fixed grid rows. SetModel must run before the other calls, because they all use the model.
 * GetSpecialFeatureDataForToolPrint sets the presence flags that ResetData reads. A
 * unit-of-measure change clears, refills and refreshes the grid, while a monitor update only
 * refreshes the status message.
 */
using Torlalor.INSITE.InterpretationService;
using System;
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures.ControllerConfigListModelArgs;
using EventArgs = System.EventArgs;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Runtime.InteropServices.ComTypes;



using Torlalor.INSITE.CNL.Errors.Dialogs;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.SpecialFeatures.FailedProceduresCustomerVersion;
using Torlalor.INSITE.StandbyEngineUsageLifeMonitor.Properties;
using Torlalor.INSITE.MessageLogger;


using Torlalor.INSITE.StandbyEngineUsageLifeMonitor;
using System.Windows.Forms;

namespace Torlalor.INSITE.StandbyEngineUsageLifeMonitor
{
    /// <summary>
    /// Rows 3, 5 and 14 hold the usage monitoring, fault source snapshot and total fault values.
    /// Rows 4 to 14 also receive parts of the split incident text, so several parameters write to
    /// the same rows.
    /// </summary>
    public class Special_FeaturesPresenter : ISpecial_FeaturesPresenter
    {
        #region Members

        ISpecial_FeaturesView _view;
        /// <summary>
        /// Assigned in SetModel; the handlers and print methods below dereference it without a null
        /// check.
        /// </summary>
        ISpecial_FeaturesModel _model;

        ILocalizedStringProvider _localizedStringProvider;
        object _kernel = null;

        // Common interface for display messages, errors handling.
        IErrorDisplay _errorDisplay;
        private Dictionary<int, int> ParameterIDsAndIndexes;
        private string ErrorMessage = null;

        /// <summary>
        /// Set by a print click and never cleared here, so after any print the save-or-close
        /// handler no longer stops acquisition or unloads the model.
        /// </summary>
        bool IsPrintmenuclicked = false;

        bool IsParameterReadSuccess = false;
        bool IsparameterBootload = false;
        /// <summary>
        /// Set only by GetSpecialFeatureDataForToolPrint. While it is false, ResetData leaves rows
        /// 3 and 14 blank and the usage-monitoring case in UpdateData fills them instead.
        /// </summary>
        bool IsparameterArmed = false;
        bool IsdFaultSourceData = false;
        bool IsLast5Incident = false;
        bool IsTotalFault = false;
        #endregion Members

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public Special_FeaturesPresenter()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="featureView"></param>
        public Special_FeaturesPresenter(ISpecial_FeaturesView featureView)
        {
            _view = featureView;
        }

        #endregion Constructor

        #region ISpecial_FeaturesPresenter Members

        /// <summary>
        /// Method to set the model to be used by Presenter.
        /// </summary>
        /// <param name="featureModel"></param>
        public void SetModel(ISpecial_FeaturesModel featureModel)
        {
            
            
            _model = featureModel;
            // Subscribing here routes model status changes to the view from the moment the model
            // is attached.
            _model.MonitorUpdated += new EventHandler<MonitorUpdatedEventArgs>(OnMonitorUpdated);
        }

        /// <summary>
        /// Method to load the User Interface elements.
        /// </summary>
        public void LoadUIPage()
        {
            // Both view handlers are attached before the view builds its page.
            _view.PrintClick += new EventHandler(OnPrintClick);
            _view.SaveOrCloseClick += new EventHandler(OnSaveOrCloseClick);
            _view.LoadUIPage();
        }

        private void OnPrintClick(object o, System.EventArgs s)
        {
            IsPrintmenuclicked = true;
        }



        void OnSaveOrCloseClick(object o, System.EventArgs s)
        {
            // Only when no print has happened does closing stop acquisition and then unload the
            // model, in that order.
            if (!IsPrintmenuclicked)
            {
                _model.StopDataAcquisition();
                _model.Unload();
            }

        }

        #endregion ISpecial_FeaturesPresenter Members

        #region Event Handlers

        /// <summary>
        /// Method to handle Init event
        /// </summary>
        /// <param name="regKeyPath"></param>
        /// <param name="errorDisplayValue"></param>
        /// <param name="kernel"></param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            this._kernel = kernel;
            // Because of the `as` cast, a kernel that is not an IServicesKernel leaves
            // serviceKernel null, and the next line then throws a NullReferenceException.
            IServicesKernel serviceKernel = kernel as IServicesKernel;
            _localizedStringProvider = serviceKernel.GetInstance(KernelPropIds.LocalizedStringProvider) as ILocalizedStringProvider;

            // A value that is not an IErrorDisplay leaves this null, and OnErrorOccurred then
            // drops model errors.
            _errorDisplay = errorDisplayValue as IErrorDisplay;

            if (errorDisplayValue != null)
                errorDisplayValue = errorDisplayValue as object;
        }

        public void Unload()
        {
            
            // Unlike the save-or-close path, this only stops acquisition and leaves the model
            // loaded.
            _model.StopDataAcquisition();
        }

        public void InitModel(object pKernel, string bstrConnetionId,int ModuleID)
        {
            // Both handlers are attached before the model's Init, so events raised during
            // initialization are handled.
            _model.UnitOfMeasureChanged += new EventHandler<ModelArgs>(OnUOMProviderPropertyChanged);
            _model.Errored += new EventHandler<ErrorOccurredEventArgs>(OnErrorOccurred);
            _model.Init(pKernel, bstrConnetionId);
        }

        private void OnViewInit(object o, InitArgs s)
        {
            // Forwards the kernel, connection ID and module ID carried by InitArgs.
            InitModel(s.Kernel, s.ConnectionID, s.ModuleID);
        }

        private void OnUOMProviderPropertyChanged(object o, ModelArgs s)
        {
            // A unit change alters displayed values, so the whole grid is rebuilt rather than only
            // the status.
            UpdateDisplay();
        }

        #endregion Event Handlers

        #region Error Messages

        /// <summary>
        /// Show Error Message.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            // Errors are passed to the display given to Init and are otherwise ignored.
            if (_errorDisplay != null)
            {
                _errorDisplay.LaunchError(e.Error);
            }
        }
        #endregion Error Messages
        public string GetSpecialFeatureDataForTextPrint(object kernel, string connectionId, int moduleId)
        {
            string featureData = string.Empty;
            // The text comes entirely from the model for the given module.
            featureData = _model.GetTextPrintData(moduleId);
            return featureData;
        }
        public List<string> GetSpecialFeatureDataForToolPrint(object kernel, string connectionId, int moduleId)
        {
            List<string> featureData = new List<string>();
            featureData = _model.GetToolPrintData(moduleId);
            // Each flag is true only when the parameter has display info whose value is not "--".
            // These flags later decide which rows ResetData refills.
            IsparameterArmed = _isParameterValuePresent(Convert.ToInt32(EControllerParameters.cpStandbyEngineUsageMonitoring));
            IsdFaultSourceData = _isParameterValuePresent(Convert.ToInt32(EControllerParameters.cpFaultSourceSnapshotData));
            IsLast5Incident = _isParameterValuePresent(Convert.ToInt32(EControllerParameters.cpLast5StandbyEngineIncidents));
            return featureData;
        }

        /// <summary>
        /// Method is to UpdateMonitor
        /// </summary>
        /// <param name="o"></param>
        /// <param name="s"></param>
        private void OnMonitorUpdated(object o, MonitorUpdatedEventArgs s)
        {
            // The sender is cast to the model to read its status; grid values are not reloaded
            // here, only the status and a refresh.
            UpdateStatus(((ISpecial_FeaturesModel)o).MonitorStatus);
           
        }

        /// <summary>
        ///  Method is to Updatedaisplay
        /// </summary>
     private void UpdateDisplay()
        {
            // The order matters: rows are cleared, then refilled from the map, and only then is
            // the grid refreshed and the status set, so the refresh shows the new values.
            ResetData();

            UpdateData();

            _view.RefreshGrid();

            _view.DisplayStatusMessage = _model.MonitorStatus;
        }
        private void ResetData()
        {
            int rowCount = _view.RowCount;

            // Clears from row 3 up to but not including the last row; for example, with RowCount
            // 16 rows 3 to 14 are blanked and row 15 is kept.
            for (int counter = 3; counter < rowCount - 1; counter++)
            {   
                _view.SetValueAt(counter, "Value", Resources.EmptyString);
                _view.SetValueAt(counter, "Unit", Resources.EmptyString);
            }
            // Refills the rows of parameters known to hold real values, so they are not left empty
            // after clearing.
            if (IsparameterArmed == true)
            {
                int rowIndex = 3;
                _CheckForParameterId((Convert.ToInt32(EControllerParameters.cpStandbyEngineUsageMonitoring)), rowIndex);
                int rowIndexdtotalFaultCOunt = 14;
                _CheckForParameterId((Convert.ToInt32(EControllerParameters.cpStandbyEngineTotalFaults)), rowIndexdtotalFaultCOunt);
            }
            if (IsdFaultSourceData == true)
            {
                int rowIndex = 5;
                _CheckForParameterId((Convert.ToInt32(EControllerParameters.cpFaultSourceSnapshotData)), rowIndex);

            }
            // Writes the whole incident display value into rows 9 and 4. When the map holds the
            // incident entry, UpdateData later overwrites row 9 with a single split part.
            if (IsLast5Incident == true)
            {
                int rowIndexLastIncidentDate = 9;
                _CheckForParameterId((Convert.ToInt32(EControllerParameters.cpLast5StandbyEngineIncidents)), rowIndexLastIncidentDate);
                int rowIndexLastIncidentData = 4;
                _CheckForParameterId((Convert.ToInt32(EControllerParameters.cpLast5StandbyEngineIncidents)), rowIndexLastIncidentData);
            }
        }


     
        private void UpdateData()
        {

            // Entries with no parameter or no display info are skipped, so their rows keep what
            // ResetData left.
            foreach (KeyValuePair<int, ControllerParameter> parameters in _model.ECMParameterMap)
            {

                if (parameters.Value != null && parameters.Value.DisplayInfo != null)
                {
                    switch (parameters.Key)
                    {          
                      
                        case ((int)EControllerParameters.cpStandbyEngineUsageMonitoring):

                            #region toggle

                            int rowIndex = 3;
                            // Re-reads the same entry by key rather than using the loop variable.
                            var paradata = _model.ECMParameterMap[(int)EControllerParameters.cpStandbyEngineUsageMonitoring];
                            if (paradata.DisplayInfo != null)
                            {
                                ParameterDisplayInfo displayInfo = paradata.DisplayInfo as ParameterDisplayInfo;
                                _view.SetValueAt(rowIndex, "Value", displayInfo.DisplayValue);
                            }


                            #endregion

                            #region Bootloading

                            // When tool-print flags were never set, row 14 is filled from the
                            // total fault entry here and row 3 is written again.
                            if (IsparameterArmed == false)
                            {
                                rowIndex = 14;
                                _CheckForParameterId((Convert.ToInt32(EControllerParameters.cpStandbyEngineTotalFaults)), rowIndex);
                                rowIndex = 3;
                                _CheckForParameterId((Convert.ToInt32(EControllerParameters.cpStandbyEngineUsageMonitoring)), rowIndex);
                            }

                            #endregion


                            break;

                        case ((int)EControllerParameters.cpStandbyEngineTotalFaults):

                            #region toggle

                            int rowIndexdtotalFaultCOunt = 14;
                            paradata = _model.ECMParameterMap[(int)EControllerParameters.cpStandbyEngineTotalFaults];
                            if (paradata.DisplayInfo != null)
                            {
                                ParameterDisplayInfo displayInfo = paradata.DisplayInfo as ParameterDisplayInfo;
                                string value = displayInfo.DisplayValue;
                                _view.SetValueAt(rowIndexdtotalFaultCOunt, "Value", value);

                            }

                            #endregion

                            break;

                        case ((int)EControllerParameters.cpFaultSourceSnapshotData):

                            #region toggle


                            rowIndex = 5;
                            paradata = _model.ECMParameterMap[(int)EControllerParameters.cpFaultSourceSnapshotData];
                            if (paradata.DisplayInfo != null)
                            {
                                ParameterDisplayInfo displayInfo = paradata.DisplayInfo as ParameterDisplayInfo;
                                _view.SetValueAt(rowIndex, "Value", displayInfo.DisplayValue);
                            }


                            #endregion

                            break;

                        case ((int)EControllerParameters.cpLast5StandbyEngineIncidents):
                            #region toggle

                            // Rows 10 to 13 take parts 0 to 3; for example,
                            // rowIndexLastIncidentDate + 1 is row 10.
                            int rowIndexLastIncidentDate = 9;
                            paradata = _model.ECMParameterMap[(int)EControllerParameters.cpLast5StandbyEngineIncidents];
                            if (paradata.DisplayInfo != null)
                            {
                                ParameterDisplayInfo displayInfo = paradata.DisplayInfo as ParameterDisplayInfo;
                                string[] BitStatus;
                                // Splits the display info's ToString text, not its DisplayValue,
                                // on newlines. The two blocks index parts 0 to 9, so fewer than
                                // ten parts throw an IndexOutOfRangeException.
                                BitStatus = displayInfo.ToString().Split('\n');
                                // Row 14 is also the total fault count row, so part 4 goes
                                // there only when the map holds no total fault count.
                                _view.SetValueAt(rowIndexLastIncidentDate + 1, "Value", BitStatus[0]);
                                _view.SetValueAt(rowIndexLastIncidentDate + 2, "Value", BitStatus[1]);
                                _view.SetValueAt(rowIndexLastIncidentDate + 3, "Value", BitStatus[2]);
                                _view.SetValueAt(rowIndexLastIncidentDate + 4, "Value", BitStatus[3]);
                                if (!_model.ECMParameterMap.ContainsKey((int)EControllerParameters.cpStandbyEngineTotalFaults))
                                    _view.SetValueAt(rowIndexLastIncidentDate + 5, "Value", BitStatus[4]);
                            }
                            #endregion
                            #region toggle

                            // Rows 5 to 9 are computed as 4 + 1 through 4 + 5.
                            int rowIndexLastIncidentData = 4;
                            paradata = _model.ECMParameterMap[(int)EControllerParameters.cpLast5StandbyEngineIncidents];
                            if (paradata.DisplayInfo != null)
                            {
                                ParameterDisplayInfo displayInfo = paradata.DisplayInfo as ParameterDisplayInfo;
                                string[] BitStatus;
                                BitStatus = displayInfo.ToString().Split('\n');
                                // Same display text as the block above, read again. Parts 5-9 fill
                                // rows 5-9; row 5 is also the fault source snapshot row, so part 5
                                // goes there only when the map holds no snapshot.
                                if (!_model.ECMParameterMap.ContainsKey((int)EControllerParameters.cpFaultSourceSnapshotData))
                                    _view.SetValueAt(rowIndexLastIncidentData + 1, "Value", BitStatus[5]);
                                _view.SetValueAt(rowIndexLastIncidentData + 2, "Value", BitStatus[6]);
                                _view.SetValueAt(rowIndexLastIncidentData + 3, "Value", BitStatus[7]);
                                _view.SetValueAt(rowIndexLastIncidentData + 4, "Value", BitStatus[8]);
                                _view.SetValueAt(rowIndexLastIncidentData + 5, "Value", BitStatus[9]);
                            }


                            #endregion

                            break;


                    }
                }
            }
        }

        /// <summary>
        /// Updates View with Available Data from ECM
        /// </summary>
        /// <param name="paramId"></param>
        /// <param name="rowIndex"></param>
        private void _CheckForParameterId(int paramId, int rowIndex)
        {
            // Writes the DisplayValue into the Value column only when display info exists;
            // otherwise the row keeps its current content.
            var paradata = _model.ECMParameterMap[paramId];
            if (paradata.DisplayInfo != null)
            {
                ParameterDisplayInfo displayInfo = paradata.DisplayInfo as ParameterDisplayInfo;
                _view.SetValueAt(rowIndex, "Value", displayInfo.DisplayValue);
            }

        }

        private bool _isParameterValuePresent(int parameter)
        {
            // Looks the parameter up by ID; an entry without display info counts as absent.
            var paradata = _model.ECMParameterMap[parameter];
            if (paradata.DisplayInfo != null)
            {
                ParameterDisplayInfo displayInfo = paradata.DisplayInfo as ParameterDisplayInfo;
                // "--" counts as no value; for example, a DisplayValue of "--" returns false and
                // any other string returns true.
                if (displayInfo.DisplayValue != "--")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        private void UpdateStatus(string message)
        {
            // The message is set before the refresh so that the refreshed grid shows it.
            _view.DisplayStatusMessage = message;
            _view.RefreshGrid();
        }
    }
}
