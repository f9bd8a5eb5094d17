namespace Torlalor.INSITE.EnginePrimePumpOverrideTest
{
    using C1.Win.C1FlexGrid;
    using Torlalor.INSITE.CNL.Common;
    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.INSITE.CNL.Events;
    using Torlalor.INSITE.CNL.Factory;
    using Torlalor.INSITE.CNL.Localization;
    using Torlalor.INSITE.Kernel.ECMServicesAPIWrapper;
    using System;
    public class TestPresenter : ITestPresenter
    {
        private ITestView View;
        private ITestModel Model;
        private ILocalizedStringProvider localizedStringProvider;
        private object errorDisplay;
        private IEventPublisher eventPublisher;
        private IErrorDisplay errorDisplayLogger;
        private static TestPresenter instance;
        public TestPresenter()
        {
        }
        public TestPresenter(ITestView testView)
        {
        }
        private bool ErrorDisplayIsValid()
        {
            return default(bool);
        }
        public void SetModel(ITestModel testModel)
        {
        }
        public void LoadUIPage()
        {
        }
        /// <summary>
        /// The error display and kernel arrive typed as object, so they are stored and cast by the
        /// presenter and not checked by the compiler.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
        }
        private bool PopulateFlexGrid()
        {
            return default(bool);
        }
        public void StartTest()
        {
        }
        public void StopTest()
        {
        }
        public void Unload()
        {
        }
        private void HandleErrorOccurredEvent(object o, ErrorOccurredEventArgs s)
        {
        }
        private void HandleRunOperationCompletedEvent(object o, RunOperationEventArgs s)
        {
        }
        private void HandleTestStatusUpdatedEvent(object o, TestStatusUpdatedEventArgs s)
        {
        }
        private void HandleMonitorUpdatedEvent(object o, MonitorUpdatedEventArgs s)
        {
        }
        private void HandleValidateAndUploadUIRequestEvent(object o, EventArgs s)
        {
        }
        private void SetTestState()
        {
        }
        private void UpdateTestSelectionParams()
        {
        }
        private void FreezeFlexGrid()
        {
        }
        private static int CompareTestParamRowId(object o)
        {
            return default(int);
        }
    }
    internal static class TestConstants
    {
        public const int MonitorUpdateRate = 0;
        public const int MonitorPollingRate = 0;
        public const int OperationSuccess = 0;
        public const int InvalidArg = 1;
        /// <summary>
        /// The value is 0xFFFD, which is 65533. It sits beside OperationSuccess (0) and InvalidArg
        /// (1), so callers compare a result code for equality with these values.
        /// </summary>
        public const int InvalidApplicationState = 0XfffD;
        public const int OperationID = 209;
        /// <summary>
        /// The name, value and units columns are 0, 1 and 2. A reading for a row is written into
        /// the value column, and its label and unit sit beside it.
        /// </summary>
        public const int NameColumnIndex = 0;
        public const int ValueColumnIndex = 1;
        public const int UnitsColumnIndex = 2;
        /// <summary>
        /// Parameter rows are numbered from 1, so no parameter here is placed in grid row 0. Each
        /// row number is unique and runs in the same order as the matching ids in TestTokens.
        /// </summary>
        public const int RoWOfFuelRegulatorIntakePressure = 1;
        public const int RoWOfPrimingPumpCurrFeedbackCapability = 2;
        public const int RoWOfPrimingPumpCurrent = 3;
        public const int RoWOfPrimingPumpDutyCycle = 4;
        public const int RoWOfPrimingPumpState = 5;
        public const int RoWOfTestTimeRemaining = 6;
        public const int RoWOfPrimingPumpCommandedState = 7;
        public const int RoWOfPrimingPumpTestLowBatteryVolThreshold = 8;
        /// <summary>
        /// The status row is the last one, so the grid needs at least ten rows, numbered 0 to 9,
        /// for every constant here to be a valid index.
        /// </summary>
        public const int RoWOfTestStatus = 9;
    }
    public class RunOperationEventArgs : EventArgs
    {
        private RunOperationEventError runOperationEventError;
        private static RunOperationEventArgs empty;
        public RunOperationEventError Error
        {
            get
            {
                return default(RunOperationEventError);
            }
            set
            {
            }
        }
        public RunOperationEventArgs(RunOperationEventError error)
        {
        }
    }
    internal static class TestTokens
    {
        /// <summary>
        /// These parameter ids are kept as strings because MonitorUpdatedEventArgs.ParameterId is a
        /// string. A monitor update can be routed to its row by an exact string match, so the text
        /// must not be reformatted or padded.
        /// </summary>
        public const string TestStatus = "16830511";
        public const string TestEnable = "16830527";
        public const string TestUserSelective = "16830397";
        public const string FuelRegulatorIntakePressure = "16794132";
        public const string PrimingPumpCurrFeedbackCapability = "16830396";
        public const string PrimingPumpCurrent = "16830494";
        public const string PrimingPumpDutyCycle = "16830509";
        public const string PrimingPumpState = "16830540";
        public const string TestTimeRemaining = "16830517";
        public const string PrimingPumpCommandedState = "16830538";
        public const string PrimingPumpTestLowBatteryVolThreshold = "16830539";
        /// <summary>
        /// These two ids are ints, unlike the string ids above, so they cannot be compared directly
        /// with a ParameterId.
        /// </summary>
        public const int TestStateToken = 0X1002A45;
        public const int EnginePrimingPumpStateRequested = 0X100D04D;
    }
    public class ErrorOccurredEventArgs : EventArgs
    {
        private TestError error;
        internal static ErrorOccurredEventArgs empty;
        public TestError Error
        {
            get
            {
                return default(TestError);
            }
            set
            {
            }
        }
        public ErrorOccurredEventArgs(TestError error)
        {
        }
    }
    /// <summary>
    /// This carries one reading as text, paired with the string id of its parameter.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        private string value;
        private string parameterId;
        internal static MonitorUpdatedEventArgs empty;
        public string Value
        {
            get
            {
                return default(string);
            }
            set
            {
            }
        }
        public string ParameterId
        {
            get
            {
                return default(string);
            }
            set
            {
            }
        }
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
        }
    }
    /// <summary>
    /// This holds the label and unit shown in the name and units columns for one parameter. As a
    /// struct, default(ParameterDisplayInfo) has both strings null, so code that reads them must
    /// handle null.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        private string displayUnit;
        private string displayName;
        private static object empty;
        public string DisplayName
        {
            get
            {
                return default(string);
            }
        }
        public string DisplayUnit
        {
            get
            {
                return default(string);
            }
        }
        /// <summary>
        /// The displayUnits argument is stored in the displayUnit field, and DisplayUnit reads that
        /// field.
        /// </summary>
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            this.displayName = displayName;
            this.displayUnit = displayUnits;
        }
    }
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        private TestStatus status;
        internal static TestStatusUpdatedEventArgs empty;
        public TestStatus Status
        {
            get
            {
                return default(TestStatus);
            }
            set
            {
            }
        }
        public TestStatusUpdatedEventArgs(TestStatus status)
        {
        }
    }
}
