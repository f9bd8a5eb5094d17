/*
 * Connects the absence-history view to its model. Init subscribes to the model's error and monitor
 * events and picks up the error display. After that, monitor updates for the four cooldown and
 * cleaning timestamps are written into the view, and model errors go to the error display.
 * SetModel has to come before Init, because Init subscribes to the model's events. Unload drops
 * those subscriptions and clears the global kernel, and LoadUIPage builds the grid's rows and
 * columns before asking the view to load the history.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using AFTDPFAbsenceHistory.Properties;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AFTDPFAbsenceHistory
{
    public partial class FeaturePresenter : IFeaturePresenter
    {
        #region Fields
        /// <summary>
        /// Set once by the constructor; every view call in this class goes through it.
        /// </summary>
        private IFeatureView view;
        /// <summary>
        /// Null until SetModel, and RegisterModelEvents, UnregisterModelEvents and StartMonitoring
        /// all dereference it.
        /// </summary>
        private IFeatureModel model;
        private ILocalizedStringProvider stringProvider; // object to localize strings in the dlls  
        private IErrorDisplay errorDisplay;              // object to display error messages/objects on the Status bar of NEXT
        /// <summary>
        /// Stored by Init and handed back unchanged with every error this presenter shows.
        /// </summary>
        private object errorDisplayValue;

        List<ParameterDisplayInfo> liParameterDisplayInfo = new List<ParameterDisplayInfo>();
        #endregion

        #region Constructor
        public FeaturePresenter(IFeatureView featureView)
        {
            this.view = featureView;
        }
        #endregion

        #region IFeaturePresenter Methods

        /// <summary>
        /// Must run before Init, since Init subscribes to this model's events right away.
        /// </summary>
        public void SetModel(IFeatureModel featureModel)
        {
            this.model = featureModel;
        }

        public void LoadUIPage()
        {
            // Rows and columns are created first so the history has a grid to load into.
            view.CreateGridRowCollection();
            view.CreateGridColCollection();
            view.LoadHistoryAbsence();
        }

        #endregion

        #region IFeaturePresenter Helper Methods
        /// <summary>
        /// RegisterErrorOccuredAndMonitorUpdated
        /// </summary>
        private void RegisterModelEvents()
        {
            // Handlers are added with +=, so calling this twice without UnregisterModelEvents
            // would deliver each model event twice.
            model.ErrorOccurred += new EventHandler<ErrorOccurredEventArgs>(ErrorOccurred);
            model.MonitorUpdated += new EventHandler<MonitorUpdatedEventArgs>(MonitorUpdated);
        }
        /// <summary>
        /// Method UnRegisterErrorOccuredAndMonitorUpdated
        /// </summary>
        private void UnregisterModelEvents()
        {
            // Removes by method group, which matches the delegates added in RegisterModelEvents
            // through the model's add and remove accessors.
            model.ErrorOccurred -= ErrorOccurred;
            model.MonitorUpdated -= MonitorUpdated;
        }
        #endregion

        #region IFeaturePresenter Event Handlers
        private void ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            // Reached only once Init has subscribed; the model's FeatureError goes to the display
            // together with the value Init stored.
            errorDisplay.ShowErrorMessage(e.FeatureErrorObject, errorDisplayValue, false);
        }

        private void MonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            // Only the four cooldown and cleaning timestamps reach the view; every other requested
            // parameter is ignored. The id comes as a text.
            switch (Convert.ToInt32(e.ParameterId))
            {
                case 2071:
                    // A DBNull value shows as "Not Available" instead of a timestamp; the other
                    // three cases keep the same rule.
                    if (e.ParameterValue == DBNull.Value)
                    {
                        view.SetCooldownStart("Not Available");
                    }
                    else
                    {
                        view.SetCooldownStart(Convert.ToString(e.ParameterValue));
                    }
                    break;
                case 2073:
                    if (e.ParameterValue == DBNull.Value)
                    {
                        view.SetCooldownEnd("Not Available");
                    }
                    else
                    {
                        view.SetCooldownEnd(Convert.ToString(e.ParameterValue));
                    }
                    break;
                case 2074:
                    if (e.ParameterValue == DBNull.Value)
                    {
                        view.SetCleanStart("Not Available");
                    }
                    else
                    {
                        view.SetCleanStart(Convert.ToString(e.ParameterValue));
                    }
                    break;
                case 2075:
                    if (e.ParameterValue == DBNull.Value)
                    {
                        view.SetCleanEnd("Not Available");
                    }
                    else
                    {
                        view.SetCleanEnd(Convert.ToString(e.ParameterValue));
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Method TO START MONITORING
        /// </summary>
        private void StartMonitoring()
        {
            // On the model side nothing is requested until it has its ECM services and a module id
            // other than -1 from SetKernel.
            model.BeginMonitoring();
        }
        #endregion

        #region ECMPropertyPageHelper Methods
        /// <summary>
        /// Method Init
        /// </summary>
        /// <param name="regKeyPath"></param>
        /// <param name="errorDisplayValue"></param>
        /// <param name="kernel"></param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            //Registers the errors and monitors updated 
            RegisterModelEvents();
            //Assign the global Kernel Data.
            Torlalor.INSITE.Globe.CurrentKernel = (Kernel.CNLKernel)kernel;
            // Initialize the Error Displayer
            this.errorDisplay = (IErrorDisplay)GetCurrentItem();
            this.stringProvider = (ILocalizedStringProvider)LSP.LSC1();
            this.errorDisplayValue = errorDisplayValue;
        }
        /// <summary>
        /// Method Unload
        /// </summary>
        public void Unload()
        {
            // Unsubscribes first, so no model event reaches this presenter after the global kernel
            // is cleared.
            UnregisterModelEvents();
            // Release Reference to Global Kernel
            Torlalor.INSITE.Globe.CurrentKernel = null;
        }
        #endregion
    }
}
