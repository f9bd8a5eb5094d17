using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.EngineStartStopOverride
{
    /// <summary>
    /// Controller object use to pass events from the view to the model.
    /// </summary>
    public class EngineStartStopOverrideController : IEngineStartStopOverrideController
    {
        #region -- Data Members --

        /// <summary>
        /// The model object used for data retrieval and feature logic.
        /// </summary>
        private IEngineStartStopOverrideModel m_FeatureModel = null;

        /// <summary>
        /// The view object used to visually feedback to the operator.
        /// </summary>
        private IEngineStartStopOverrideView m_FeatureView = null;
        #endregion -- Data Members --

        #region -- Initialization --

        /// <summary>
        /// Default constructor. Required for this object to be created by the CNL_Factory singleton.
        /// </summary>
        public EngineStartStopOverrideController() { }
        #endregion -- Initialization --

        #region -- Model Events --

        /// <summary>
        /// Event handler for updating the ECM state display.
        /// Occurs once per packet to keep the display up to date.
        /// </summary>
        private void OnUpdateFeatureUIEvent(object sender, EngineStartStopOverrideUpdateUIEventArgs e)
        {
            // OperatorIntent, EngineSpeed and the two monitored values are drawn; any other update
            // kind, including Unknown, is ignored and leaves the view unchanged.
            EngineStartStopOverrideControlUpdate updateUI = e.UpdateUI;
            switch (updateUI)
            {
                case EngineStartStopOverrideControlUpdate.EngineStartStopOverrideState:
                    m_FeatureView.UpdateLabel(EngineStartStopOverrideResources.EngineStartStopState, e.Value);
                    break;
                case EngineStartStopOverrideControlUpdate.EngineRunningTimeRemaining:
                    m_FeatureView.UpdateLabel(EngineStartStopOverrideResources.EngineRunningTimeRemaining, e.Value);
                    break;
                case EngineStartStopOverrideControlUpdate.OperatorIntent:
                    m_FeatureView.UpdateLabel(EngineStartStopOverrideResources.OperatorIntent, e.Value);
                    break;
                case EngineStartStopOverrideControlUpdate.EngineSpeed:
                    // EngineSpeed is the only label that passes a unit, so a null Unit here comes
                    // from the model sending the value without one.
                    m_FeatureView.UpdateLabel(EngineStartStopOverrideResources.EngineSpeed, e.Value, e.Unit);
                    break;
            }

        }

        /// <summary>
        /// Event handler for updating the feature state.
        /// Occurs once per packet to keep the UI update to date based on feature state.
        /// </summary>
        private void OnUpdateFeatureStateEvent(object sender, EngineStartStopOverrideUpdateFeatureStateEventArgs e)
        {
            // Each state sets both the buttons and the progress bar except Ready, which leaves the
            // progress bar as the previous state left it.
            switch (e.FeatureState)
            {
                case FeatureState.Ready:
                    m_FeatureView.EnableButtons();
                    break;
                // InProgress and Stopping look identical to the operator: buttons locked and
                // progress shown until the model reports Complete, Stopped or Ready.
                case FeatureState.InProgress:
                    m_FeatureView.DisableButtons();
                    m_FeatureView.UpdateProgressBar(true);
                    break;
                case FeatureState.Complete:
                    m_FeatureView.EnableButtons();
                    m_FeatureView.UpdateProgressBar(false);
                    break;
                case FeatureState.Stopping:
                    m_FeatureView.DisableButtons();
                    m_FeatureView.UpdateProgressBar(true);
                    break;
                case FeatureState.Stopped:
                    m_FeatureView.EnableButtons();
                    m_FeatureView.UpdateProgressBar(false);
                    break;
            }
        }

        #endregion -- Model Events --

        #region -- Interface Methods --

        /// <summary>
        /// Method called to initialize on the controller layer.
        /// Allows parameters such as the feature view to be passed from the feature presentation layer.
        /// </summary>
        /// <param name="featureView">The feature view object created by the feature presentation layer.</param>
        public void Init(IEngineStartStopOverrideView featureView)
        {
            // The view must be stored before any model event arrives, since both handlers
            // dereference it without a null check.
            m_FeatureView = featureView;

            // Both labels start on the not-available placeholder so no stale value shows before
            // the first monitor packet.
            featureView.UpdateLabel(EngineStartStopOverrideResources.OperatorIntent, EngineStartStopOverrideResources.NotAvailablePlaceholder);
            featureView.UpdateLabel(EngineStartStopOverrideResources.EngineSpeed, EngineStartStopOverrideResources.NotAvailablePlaceholder);
        }

        /// <summary>
        /// Method called to set the model object for this controller.
        /// Allows parameters such as the feature model to be passed from the feature framework.
        /// </summary>
        /// <param name="featureModel">The feature model object created by the feature framework.</param>
        public void SetModel(IEngineStartStopOverrideModel featureModel)
        {
            // Calling SetModel twice on the same model subscribes the handlers twice, so every
            // update would be drawn twice.
            m_FeatureModel = featureModel;

            // subscribe to events from the model
            if (m_FeatureModel != null)
            {
                // With a null model nothing is subscribed, but StartFeature and StopFeature still
                // dereference the model and would throw.
                m_FeatureModel.FeatureUIUpdated += OnUpdateFeatureUIEvent;
                m_FeatureModel.FeatureStateUpdated += OnUpdateFeatureStateEvent;
            }
        }
        #endregion -- Interface Methods --

        #region -- Event Methods --

        /// <summary>
        /// Starts the feature when the StartFeature button has been pushed.
        /// </summary>
        public void StartFeature()
        {
            m_FeatureModel.StartFeature();
        }

        /// <summary>
        /// Stops the feature when the StopFeature button has been pushed.
        /// </summary>
        public void StopFeature()
        {
            m_FeatureModel.StopFeature();
        }

        /// <summary>
        /// Shows the monitored values when the view is loaded.
        /// </summary>
        public void PopulateMonitorInitialData()
        {
            m_FeatureModel.PopulateMonitorInitialData();
        }

        /// <summary>
        /// Stops drawing the model's updates when the view is unloaded.
        /// </summary>
        public void OnUnLoad()
        {
            if (m_FeatureModel != null)
            {
                m_FeatureModel.FeatureUIUpdated -= OnUpdateFeatureUIEvent;
                m_FeatureModel.FeatureStateUpdated -= OnUpdateFeatureStateEvent;
            }
        }

        /// <summary>
        /// Sets the view the model's updates are drawn on.
        /// </summary>
        public void SetView(IEngineStartStopOverrideView featureView)
        {
            m_FeatureView = featureView;
        }
        #endregion -- Event Methods --
    }
}
