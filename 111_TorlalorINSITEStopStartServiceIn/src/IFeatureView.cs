using System;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;

namespace Torlalor.INSITE.StopStartServiceInhibit
{
    /// <summary>
    /// Screen contract; its events forward the presenter's load, unload, model and init calls to
    /// the screen.
    /// </summary>
    public interface IFeatureView
    {

        /// <summary>
        /// This sets the title of the page.
        /// 
        /// <param name="title">Title</param>
        /// </summary>
        void SetTitle(string title);

        /// <summary>
        /// This sets the device subtitle of the page.
        /// 
        /// <param name="subTitle">Sub-Title</param>
        /// </summary>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// This sets the instructions of the page.
        /// 
        /// <param name="instructions">Instructions</param>
        /// </summary>
        void SetInstructions(string instructions);

        /// <summary>
        /// This sets the help button text and start/stop button text.
        /// <param name="helpButtonText">Help button text</param>
        /// <param name="startButtonText">Start button text</param>
        /// </summary>
        void SetButtonText(string helpButtonText, string startButtonText);

        /// <summary>
        /// This disable UI while verification.
        ///</summary>
        void DisableUI();

        /// <summary>
        /// This sets the groupbox title text.
        /// <param name="instructionHeader">Instruction header</param>
        /// <param name="showButtonText">Show button text</param>
        /// <param name="monitorsHeader">Monitors header</param>
        /// </summary>
        void SetGroupBoxHeader(string instructionHeader, string showButtonText, string monitorsHeader);

        /// <summary>
        /// This updates the grid view parameter value
        /// <param name="row">rowIndex</param>
        /// <param name="value">Value</param> 
        /// </summary>
        void UpdateMonitorGridParameterValue(int row, string value);

        /// <summary>
        /// This updates the grid view parameter display name.
        /// <param name="row">rowIndex</param>
        /// <param name="displayName">DisplayName</param> 
        /// </summary>
        void UpdateMonitorGrid(int row, string displayName);

        /// <summary>
        /// This sets the grid view.
        /// </summary>
        void SetUpGridView();

        /// <summary>
        /// This is called by the FeaturePagePresenter when we are loaded.
        /// </summary>
        event Action OnLoadUIPage;

        /// <summary>
        /// This is called by the FeaturePagePresenter when we are unloaded.
        /// </summary>
        event Action OnUnload;

        /// <summary>
        /// This is called by the FeaturePagePresenter when we get a model.
        /// </summary>
        event Action<IFeatureModel> SetModel;

        /// <summary>
        /// This is called by the featurePagePresenter to initialize the view.
        /// </summary>
        event Action<string, IErrorDisplay, object> OnInit;

        /// <summary>
        /// This sets the start button state.
        /// </summary>
        FeatureButtonState SetButtonState { set; }

        /// <summary>
        /// This sets the start or stop button text.
        /// </summary>
        string SetStartStopButtonText { set; }
    }
}
