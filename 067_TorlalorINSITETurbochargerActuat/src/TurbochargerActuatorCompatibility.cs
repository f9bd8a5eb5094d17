/*
 * Declares the contracts for a model-view-presenter feature that monitors parameter values and
 * reads a calibration parameter list from an engine control module connection. The model reports
 * through ErrorOccurred and MonitorUpdated events and exposes the connection id and type. The
 * presenter takes a registry key path, an error display and a kernel in Init, receives its model
 * through SetModel, and loads or unloads the page. The view raises OnInit, SetModel and OnUnload
 * for the presenter to handle, and exposes setters for titles, headers and grid rows.
 */
using ECMSERVICESAPILib;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Reflasher;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.TurbochargerActuatorCompatibility
{
    public enum FeatureError
    {
        None = 0,

        /// <summary>
        /// The explicit value keeps the code stable if members are reordered.
        /// </summary>
        FailedToReadParameterData = 48000,
    }

    public interface ITurbochargerActuatorCompatibilityModel
    {
        void StartMonitoring();

        ICollection<CalibrationListParameterInfo> ReadCalibrationListParameter();
	
		string GetParameterDisplayInfo(string parameterId);
	
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event EventHandler<DisplayUpdatedEventArgs> MonitorUpdated;

        int ConnectionId { get; }
        ConnectionTypesEnum ConnectionType { get; }
        bool TCARotationBlocked { get; }
    }

    public interface ITurbochargerActuatorCompatibilityPresenter
    {
        /// <summary>
        /// The error display is typed as object here, while the view's OnInit event carries an
        /// IErrorDisplay.
        /// </summary>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        void LoadUIPage();

        void SetModel(ITurbochargerActuatorCompatibilityModel featureModel);		
		void InitializeECUInformationProvider(IECUInformationProvider ecuInfoProvider);
        void Unload();
    }

    public interface ITurbochargerActuatorCompatibilityView
    {
        void SetTitle(string title);

        void SetSubtitle(string subtitle);

        void SetButtonText(string helpButtonText);

        void SetGroupBoxHeader(string monitorHeader, string logHeader);
		
		/// <summary>
		/// Each grid has separate row-indexed setters for the display name and the value.
		/// </summary>
		void UpdateMonitorGrid(int row, string displayName);
		
		void UpdateMonitorGridParameterValue(int row, string value);

		void UpdateCalibrationListGrid(int row, string displayName);
		
		void UpdateCalibrationListGridParameterValue(int row, string value);

        void ShowMessageBox(string value);

        event Action OnUnload;
        event Action<ITurbochargerActuatorCompatibilityModel> SetModel;

        event Action<string, IErrorDisplay, object> OnInit;
		
		void UIUnload();
    }
}
