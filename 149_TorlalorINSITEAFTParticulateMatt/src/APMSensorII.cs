/*
 * Declares the shared vocabulary and contracts for a feature built as model, view and presenter.
 * The enums name error codes, precondition and test statuses, localized message identifiers, the
 * feature's run state and operation failures. The view raises OnInit, OnLoadUIPage, SetModel and
 * OnUnload, whose parameters line up with the presenter's Init, LoadUIPage, SetModel and Unload.
 * The model reports through its status, monitor and error events, and the view shows results
 * through UpdateStatusArea and the monitor grid methods.
 */
using System;

using ECMSERVICESAPILib;

using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using CNLErrors = Torlalor.INSITE.CNL.Errors;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;


namespace Torlalor.INSITE.AFTParticulateMatterSensorRegenII
{
    /// <summary>
    /// Feature error enum
    /// </summary>
    public enum FeatureError
    {
        /// <summary>
        /// None is 0, so a default FeatureError means no error. The real codes form the block 48000
        /// to 48002.
        /// </summary>
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToReadFeatureStatusEnum = 48001,
        FailedToReadEngineSpeed = 48002,
    }

     /// <summary>
    /// Status enum 
    /// </summary>
    public enum FeatureStatus
    {
        /// <summary>
        /// The values have gaps (4, 5 and 7 to 9 are absent). Casting an unlisted number gives an
        /// unnamed value rather than failing.
        /// </summary>
        Inactive = 0,
        Active = 1,
        EngineStopped = 2,
        EcmFaults = 3,
        LowExhaustTemp = 6,
        HighExhaustTemp = 10,
        NotInNormalMode = 11,
        HighNox = 12,
        TestPass = 21,
        TestFail = 22,
        TestOperationInitiated = 99,
        Unknown = 255,
        InvalidApplicationState = 254,
    }


    /// <summary>
    /// Members share names with FeatureStatus but mostly not numbers. For example, casting
    /// FeatureStatus.EngineStopped (2) to MessageID gives Subtitle, so status-to-message conversion
    /// must go by name or an explicit mapping.
    /// </summary>
    public enum MessageID
    {
        Title = 1,
        Subtitle = 2,
        HelpButtonText = 12,
        Instructions = 3,
        NotSupportedInCurrentModule = 13,
        ConfirmationToLaunchFeature = 25,
        OkButtonText = 26,
        Inactive = 0,
        EngineStopped = 15,
        EcmFaults = 16,
        LowExhaustTemp = 17,
        HighExhaustTemp = 18,
        NotInNormalMode = 19,
        HighNox = 20,
        TestPass = 21,
        TestFail = 22,
        TestOperationInitiated = 23,
        Active = 24,
        InvalidApplicationState = 14,
        Unknown = 255,

    }
    //feature state enum
    public enum FeatureState
    {
        /// <summary>
        /// Precondition is 0, so an uninitialized FeatureState reads as Precondition.
        /// </summary>
        Precondition = 0,
        Running = 1,
        Stopped = 2,
        OperationFailed =3,
    }

    public enum RunOperationEventError
    {
        /// <summary>
        /// This is 0, so a default RunOperationEventError reads as a start failure.
        /// </summary>
        StartOperationFailed = 0,
        StopOperationFailed = 1,
    }

    /// <summary>
    /// Feature's Model contract
    /// </summary>
    public interface IFeatureModel
    {
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        bool isFeatureEnable();

        FeatureStatus CheckPreCondition();

        void StartFeature();

        FeatureState CurrentFeatureState { get; }

        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        event EventHandler<FeatureStatusUpdatedEventArgs> FeatureStatusUpdated;
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        string UpdatedParameterValue();

        void showKeyOnOffMessage();
    }

    /// <summary>
    /// Feature's Presenter contract
    /// </summary>
    public interface IFeaturePresenter
    {
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        void LoadUIPage();

        void SetModel(IFeatureModel featureModel);

        void Unload();

        void StartFeature();
    }

    /// <summary>
    /// Feature's View contract
    /// </summary>
    public interface IFeatureView
    {
        void SetTitle(string title);

        void SetSubtitle(string subTitle);

        void SetButtonText(string helpButtonText);

        void SetInstructionText(string Instruction);

        void SetStartButtonState(bool state);

        void DisableUI();

        string DisplayConfirmation();

        void UpdateStatusArea(MessageID statusMessage);

        event Action OnLoadUIPage;
        event Action OnUnload;
        event Action<IFeatureModel> SetModel;
        /// <summary>
        /// The parameters match the presenter's Init, with the error display narrowed to
        /// IErrorDisplay.
        /// </summary>
        event Action<string, CNLErrors.IErrorDisplay, object> OnInit;

        /// <summary>
        /// The row index ties this call to later UpdateMonitorGridParameterValue calls for the same
        /// row.
        /// </summary>
        void UpdateMonitorGrid(int row, string displayName, string unit);

        void UpdateMonitorGridParameterValue(int row, string value);
    }


}
