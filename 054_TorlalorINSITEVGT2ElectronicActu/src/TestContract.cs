using System;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;

namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// The members of the model that the presenter calls: the monitoring of a step, its three
    /// procedures, its abort and the logs it saves.
    /// </summary>
    public partial interface ITestModel
    {
        string RegKeyPath { get; }

        /// <summary>
        /// The page's state of the step (Default, Active, Completed, Aborted, Pause).
        /// </summary>
        TestStatus TestStatusValue { get; set; }

        bool IsMonitorFailed { get; }

        bool PauseForCompletion { get; set; }

        bool CheckDeviceConnection();

        void StartMonitor();

        void StopMonitor();

        void InstallStatus();

        void CalibrateStatus();

        /// <summary>
        /// The retry: the last procedure runs again.
        /// </summary>
        void ConfigurationStatus();

        void RequestTestAbort();

        string GetLogFilePath();

        void WriteLogFile(string fileName);

        string GetXMLFilePath();

        void WriteToXMLFile(string fileName);

        void UnloadCSSHelper();

        void UnloadParameters();
    }

    /// <summary>
    /// The members of the page that the presenter calls: its procedure options, Start and Stop
    /// buttons, results table, messages and progress.
    /// </summary>
    public partial interface ITestView
    {
        bool IsRetrySelected { get; }

        C1FlexGrid IACUserTable { get; }

        void ClearResults();

        void SetInstallOptionState(bool state);

        void SetCalibrateOptionState(bool state);

        void SetRetryOptionState(bool state);

        void SetStartButtonState(bool state);

        void SetStopButtonState(bool state);

        void DisplayMessage(string message, int errorCode);

        void ChangeTestStatus(TestStatus status);

        void UpdateProgressBar(string progress);
    }

    /// <summary>
    /// A question the page asks its presenter (may the test be left, is it active): the handler
    /// sets the answer.
    /// </summary>
    public class FuncArgs : EventArgs
    {
        public bool RequestStatus { get; set; }
    }

    /// <summary>
    /// Passes the test model from the page to the presenter.
    /// </summary>
    public class SetModelArgs : EventArgs
    {
        public SetModelArgs(ITestModel testSetModel)
        {
            this.TestSetModel = testSetModel;
        }

        public ITestModel TestSetModel { get; private set; }
    }

    /// <summary>
    /// Carries the registry path, error display and kernel the presenter is initialized with.
    /// </summary>
    public class InitArgs : EventArgs
    {
        public InitArgs(string regKeyPath, IErrorDisplay errorDisplay, object kernel)
        {
            this.RegKeyPath = regKeyPath;
            this.ErrorDisplay = errorDisplay;
            this.Kernel = kernel;
        }

        public string RegKeyPath { get; private set; }

        public IErrorDisplay ErrorDisplay { get; private set; }

        public object Kernel { get; private set; }
    }

    /// <summary>
    /// Carries the model's state of the step (a TestState number).
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        public TestStatusUpdatedEventArgs(int resultTestState)
        {
            this.ResultTestState = resultTestState;
        }

        public int ResultTestState { get; private set; }
    }

    /// <summary>
    /// How grave an error the model reports is.
    /// </summary>
    public enum ErrorType
    {
        Critical,
        Warning
    }

    /// <summary>
    /// An error the model reports, with its text.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(ErrorType errorType, string description)
        {
            this.ErrorType = errorType;
            this.Description = description;
        }

        public ErrorType ErrorType { get; private set; }

        public string Description { get; private set; }
    }

    /// <summary>
    /// A reading of the monitored status: its number since the monitoring started, the results
    /// read from the ECM and whether the monitoring goes on.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(int updateCount, IList<ParameterDisplayInfo> results, bool monitoring)
        {
            this.UpdateCount = updateCount;
            this.Results = results;
            this.Monitoring = monitoring;
        }

        public int UpdateCount { get; private set; }

        public IList<ParameterDisplayInfo> Results { get; private set; }

        public bool Monitoring { get; private set; }
    }

    /// <summary>
    /// A parameter as the results show it: its display name from the metadata and its value as the
    /// ECM gives it.
    /// </summary>
    public class ParameterDisplayInfo
    {
        public string DisplayName { get; set; }

        public string ValueText { get; set; }
    }

    /// <summary>
    /// The presenter's initialization, precondition check and unload have ended.
    /// </summary>
    public class InitializationCompleteEventArgs : EventArgs
    {
        public InitializationCompleteEventArgs(object data)
        {
            this.Data = data;
        }

        public object Data { get; private set; }
    }

    public class PreConditionCompleteEventArgs : InitializationCompleteEventArgs
    {
        public PreConditionCompleteEventArgs(object data)
            : base(data)
        {
        }
    }

    public class UnloadCompleteEventArgs : InitializationCompleteEventArgs
    {
        public UnloadCompleteEventArgs(object data)
            : base(data)
        {
        }
    }

    /// <summary>
    /// The ids of the events the test publishes.
    /// </summary>
    public enum CommonEvents
    {
        TestStartEvent,
        TestOperationComplete,
        TestBlockError,
        TestAbortedByUserEvent
    }

    /// <summary>
    /// The common layer's calls as the presenter makes them.
    /// </summary>
    internal static class CommonLayerExtensions
    {
        /// <summary>
        /// Publishes the event of a step of the test; the test has one step, so its number adds
        /// nothing to the event.
        /// </summary>
        public static void Publish(this IEventPublisher publisher, object eventData, object eventId, int step)
        {
            publisher.Publish(eventData, eventId);
        }

        /// <summary>
        /// Shows an error's text under the component's name.
        /// </summary>
        public static void DisplayError(this IErrorDisplay errorDisplay, string component, int errorType, int testError, string description)
        {
            errorDisplay.Show(description, component);
        }
    }

    /// <summary>
    /// The fixed values of the page: its procedure options, results, prompts and files.
    /// </summary>
    internal static class KnownParameters
    {
        public const int Installmode = TestConstants.InstallSelected;
        public const int Calibratemode = TestConstants.CalibrateSelected;
        public const bool Retry = true;
        public const string One = "1";
        public const string NotAvailable = "-";
        public const string Procedure = "Procedure";
        public const string Zero = "0";
        public const string FileNameDateTimeFormat = "yyyyMMdd-HHmmss";
        public const string IACFileName = "VGT2IAC.xml";
        public const string VGTcssHelperComponent = "VGT2 Electronic Actuator Install and Calibration";
        public const string InitializationInstruction = "VGT2 Electronic Actuator";
        public const string InstallModeEntryMsg = "Key on, engine off: the actuator will be installed. Select OK to continue.";
        public const string CalibrateModeEntryMsg = "Key on, engine off: the actuator will be calibrated. Select OK to continue.";
        public const string ConfigureModeEntryMsg = "The last procedure will run again. Select OK to continue.";

        /// <summary>
        /// The engine serial number the ECM gave last: the log file's name starts with it.
        /// </summary>
        public static string SerialNumber { get; set; }
    }
}
