using System;
using Torlalor.INSITE.CNL.Errors;
using ECMSERVICESAPILib;

namespace Torlalor.INSITE.DualFuelingTableOverride
{
    /// <summary>
    /// Type of feature
    /// </summary>
    public enum FeatureType
    {
        /// <summary>
        /// Values are explicit so a raw number casts straight to a member. Both (3) equals Periodic
        /// | Prestart bitwise, though the enum carries no [Flags] attribute.
        /// </summary>
        Off = 0,
        Periodic = 1,
        Prestart = 2,
        Both = 3,
        /// <summary>
        /// 0xFF sits outside the defined range and gives a value to fall back on when a number
        /// matches nothing.
        /// </summary>
        Unknown = 0xFF,
    }

    /// <summary>
    /// Provides basic information about errors
    /// </summary>
    public enum FeatureError
    {
        None = 0,
        /// <summary>
        /// The error codes are consecutive from 0xBB80. A new code should take the next free number
        /// so existing values stay unchanged.
        /// </summary>
        FailedToReadParameterData = 0xBB80,
        FailedToReadFeatureStatusEnum = 0xBB81,
    }

    /// <summary>
    /// Status Of ECM for a given feature
    /// </summary>
    public enum FeatureStatus
    {
        Inactive = 0,
        Active = 1,
        /// <summary>
        /// Value 2 is not defined here. A raw 2 cast to this enum yields an unnamed value, not
        /// Unknown.
        /// </summary>
        ECMFaults = 3,
        Unknown = 0xFF,
    }
    /// <summary>
    /// State of a given feature
    /// </summary>
    public enum FeatureState
    {
        /// <summary>
        /// No explicit values, so reordering members changes their underlying integers.
        /// </summary>
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        Failed,
    }
    /// <summary>
    /// Identifies which run operation failed.
    /// </summary>
    public enum RunOperationEventError
    {
        StartOperationFailed,
        StopOperationFailed,
    }
    /// <summary>
    /// Names the button state to show, so Stop and Start are exclusive states rather than separate
    /// controls.
    /// </summary>
    public enum FeatureButton
    {
        Stop,
        Start,
    }
    /// <summary>
    /// interface for feature view
    /// </summary>
    public interface IFeatureView
    {
        void SetTitle(string title);
        void SetSubtitle(string subTitle);
        /// <summary>
        /// Overload with two texts; the single-text SetButtonText below is a separate member.
        /// </summary>
        void SetButtonText(string helpButtonText, string startButtonText);
        void DisableUI();
        event Action OnLoadUIPage;
        event Action OnUnload;
        event Action<IFeatureModel> SetModel;
        event Action<string, IErrorDisplay, object> OnInit;
        event Action OnStartFeature;
        event Action OnStopFeature;
        void UpdateStatusArea(string status);
        void SetGroupBoxHeader(string instructionsHeader, string statusHeader, string showButtonText);
        void SetInstructions(string instructions);
        void SetButtonState(FeatureButton buttonState);
        void SetButtonText(string buttonText);
    }

    /// <summary>
    /// interface for presenter
    /// </summary>
    public interface IFeaturePresenter
    {
        /// <summary>
        /// The error display and kernel arrive untyped as object.
        /// </summary>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
        void LoadUIPage();
        void Unload();
        void StartFeature();
        void StopFeature();
    }

    /// <summary>
    /// Interface for feature model
    /// </summary>
    public interface IFeatureModel
    {
        /// <summary>
        /// Connection type
        /// </summary>
        ConnectionTypesEnum ConnectionType();
        /// <summary>
        /// Error occured event
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        /// <summary>
        /// To notify that error has occured
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        /// <summary>
        /// To start the feature
        /// </summary>
        /// <returns>state of feature to start them GUI.</returns>
        FeatureState StartFeature();
        /// <summary>
        /// To stop the feature
        /// </summary>
        FeatureState StopFeature();
        /// <summary>
        /// Get ParameterDisplayInfo
        /// </summary>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);
        /// <summary>
        /// Get display value
        /// </summary>
        string GetDisplayValue(string tokenId);
        /// <summary>
        /// Event fires when feature status has been updated
        /// </summary>
        event EventHandler<FeatureStatusUpdatedEventArgs> FeatureStatusUpdated;
        /// <summary>
        /// Event fires when the feature stopped
        /// </summary>
        event EventHandler FeatureStopped;
    }
}
