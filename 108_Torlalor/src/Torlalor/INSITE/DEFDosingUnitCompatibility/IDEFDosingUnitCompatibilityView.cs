using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.DEFDosingUnitCompatibility
{
    public interface IDEFDosingUnitCompatibilityView
    {
        void SetTitle(string title);

        void SetSubtitle(string subTitle);

        void SetHelpButtonText(string helpButtonText);

        void SetGetDataText(string getDataText);

        void SetDEFInforGrid(string dosingUnitInfo);

        void SetDEFCalInfoGrid(string calInfo);

        void SetUpGridHeader();
        
        /// <summary>
        /// Row count must be set before populating rows, or the row indexes fall outside the grid.
        /// </summary>
        void SetDEFInforGridRowCount(int rowCount);

        void PopulateDosingUnitGrid(int row, string paramName, string value);

        void PopulateDeviceParameter(int row, string paramName);

        void PopulateDeviceParametersValue(int row, string value);

        void SetDEFCalInfoGridRowCount(int rowCount);

        /// <summary>
        /// Each calibration row pairs an application id with its certification level.
        /// </summary>
        void PopulateDEFCalibrationInfoGrid(int row, string appId, string calLevel);

        /// <summary>
        /// Closes the progress bar shown while data is read, including after a read error.
        /// </summary>
        void CloseProgressBar();

        /// <summary>
        /// Event fires immediately after the page Init method has been called.
        /// A davices feature module may consume this event to perform initialization
        /// clean up, etc.  When all registered callbacks have returned control
        /// to the view, the view display process will continue.
        /// </summary>        
        event Action OnLoadUIPage;

        /// <summary>
        /// Event fires before to device view is closed.
        /// A devices feature module may consume this event to perform cleanup,
        /// before the deives view is closed by the system.
        /// </summary>        
        event Action OnUnload;

        /// <summary>
        /// Raised so the presenter receives the model instance before loading data.
        /// </summary>
        event Action<IDEFDosingUnitCompatibilityModel> SetModel;

        event Action<string, IErrorDisplay, object> OnInit;

        /// <summary>
        /// Keeps a new read from starting while one is already running or not allowed.
        /// </summary>
        void DisableGetDataButton();
    }
}
