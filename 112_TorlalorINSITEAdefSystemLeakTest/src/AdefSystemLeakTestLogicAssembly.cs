using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Common.Enums;
using Torlalor.INSITE.MessageLogger;
using ECMSERVICESAPILib;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using C1.Win.C1FlexGrid;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Torlalor.INSITE.AdefSystemLeakTest
{
    #region Constants
    /// <summary>
    /// Token constant class
    /// </summary>
    public static class AdefSystemLeakTestToken
    {
        /// <summary>
        /// Test Enable
        /// </summary>
        public const string TestEnable = "16824033";
        /// <summary>
        /// Test Counts
        /// </summary>
        public const string TestCounts = "16806694";
        /// <summary>
        /// Test Status
        /// </summary>
        public const string TestStatus = "16824072";
        /// <summary>
        /// DEF Doser State
        /// </summary>
        public const string DoserState = "16823953";
        /// <summary>
        /// Start/Stop Command
        /// </summary>
        public const string StartStop = "1040360";
        /// <summary>
        /// DEF Pressure
        /// </summary>
        public const string DefPressure = "16808328";
        /// <summary>
        /// ECM Service API Test Response.
        /// </summary>
        public const string OperationResponse = "1040363";
        /// <summary>
        /// SO NUMBER
        /// </summary>
        public const string SystemSerialNumberToken = "16785851";
        /// <summary>
        /// Engine Distance Covered share with ECM
        /// </summary>
        public const string EngineDistanceToken = "16789270";
        /// <summary>
        /// ECM Code
        /// </summary>
        public const string ECMCodeToken = "16777346";
        /// <summary>
        /// Engine Runtime
        /// </summary>
        public const string EngineRuntimeToken = "16777244";
    }

    /// <summary>
    /// Constant class
    /// </summary>
    public static class AdefSystemLeakTestConstant
    {
        /// <summary>
        /// Polling Rate
        /// </summary>
        public const int PollingRate = 0;
        /// <summary>
        /// Update Rate
        /// </summary>
        public const int UpdateRate = 1000;
        /// <summary>
        /// Test is enabled constant
        /// </summary>
        public const int TestIsEnabled = 1;
        /// <summary>
        /// User interface separation gap
        /// </summary>
        public const int UISeparationGap = 6;
        /// <summary>
        /// Value column index
        /// </summary>
        public const int ValueColumnIndex = 1;
        /// <summary>
        /// Status row index
        /// </summary>
        public const int StatusRowIndex = 1;
        /// <summary>
        /// Pressure row index
        /// </summary>
        public const int PressureRowIndex = 2;
        /// <summary>
        /// Monitor grid row index
        /// </summary>
        public const int MonitorGridRowIndex = 0;
        /// <summary>
        /// Name column index
        /// </summary>
        public const int NameColumnIndex = 0;
        /// <summary>
        /// Units column index
        /// </summary>
        public const int UnitsColumnIndex = 2;
        /// <summary>
        /// Row count of grid
        /// </summary>
        public const int CountRow = 3;
        /// <summary>
        /// Primed Time Limit
        /// </summary>
        public const int PrimedTimeLimit = 1200;
        /// <summary>
        /// Successful Operation Response
        /// </summary>
        public const int OperationSuccess = 0;
        /// <summary>
        /// User Registry Path
        /// </summary>
        /// <value>
        /// The user reg path.
        /// </value>
        public const string UserRegPath = @"SOFTWARE\Torlalor\Intelect\INSITE\6.0\System\Kernel\CS\Paths";
        /// <summary>
        /// The regkey path
        /// </summary>
        public const string RegkeyPath = @"Libraries";
        /// <summary>
        /// The default path
        /// </summary>
        public const string DefaultPath = @"C:\Intelect\INSITE\";
        /// <summary>
        /// The folder name
        /// </summary>
        public const string FolderName = "Logs";
        /// <summary>
        /// Path separator
        /// </summary>
        public const string DoubleSlash = @"\";
        /// <summary>
        /// The comma
        /// </summary>       
        public const string Comma = ",";
        /// <summary>
        /// The dash
        /// </summary>  
        public const string Dash = "-";
        /// <summary>
        /// new line
        /// </summary>
        public const string NewLine = "\n";
        /// <summary>
        /// Log time stamp format
        /// </summary>
        public const string DateTimeFormat = "yyyyMMdd-HHmmss";
        /// <summary>
        /// CSV file prefix format
        /// </summary>
        public const string File_Prefix = @"DEFLT-541";
        /// <summary>
        ///  CSV common separation
        /// </summary>
        public const string CommonSep = "sep=,";
        /// <summary>
        /// Target file path for plugin result file
        /// </summary>
        public const string TargetPath = @"Torlalor_Inc\CIC\Export";
    }
    #endregion

    #region Event Arguments
    /// <summary>
    /// Error seen event
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// Error returned from the logic.
        /// </summary>
        private AdefSystemLeakTestError error;
        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <value>The error.</value>
        public AdefSystemLeakTestError Error
        {
            get { return error; }
            set { error = value; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorOccurredEventArgs" /> class.
        /// </summary>
        /// <param name="error">The error seen.</param>
        public ErrorOccurredEventArgs(AdefSystemLeakTestError error)
        {
            // Stores the error as given; null is not rejected.
            Error = error;
        }
    }
    /// <summary>
    /// The TestStatusUpdatedEventArgs class is used to communicate the latest test
    /// status from the logic class back to the UI class.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// status value 
        /// </summary>
        private TestStatusValue status;
        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public TestStatusValue Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// Initializes the <see cref="TestStatusUpdatedEventArgs" /> class.
        /// </summary>
        /// <param name="status">Test Status</param>
        public TestStatusUpdatedEventArgs(TestStatusValue status)
        {
            Status = status;
        }
    }
    /// <summary>
    /// The MonitorUpdatedEventArgs class is used to communicate a monitored token
    /// change from the logic class back to the UI class.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// The parameter id value.
        /// </summary>
        private string parameterId;
        /// <summary>
        /// The parameter value
        /// </summary>
        private string value;
        /// <summary>
        /// Gets the new value of the token.
        /// </summary>
        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
        /// <summary>
        /// Gets the parameter id of the token.
        /// </summary>
        public string ParameterID
        {
            get { return parameterId; }
            set { parameterId = value; }
        }
        /// <summary>
        /// Initializes the <see cref="MonitorUpdatedEventArgs" /> class.
        /// </summary>
        /// <param name="parameterId">The parameter identifier.</param>
        /// <param name="value">The value.</param>
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            // Stores both values as given. The value is the raw monitor text or a resource string.
            ParameterID = parameterId;
            Value = value;
        }
    }
    #endregion

    #region Data points
    /// <summary>
    /// Structure that holds the parameter display information
    /// </summary>
    public struct ParameterDisplayInfo
    {
        /// <summary>
        /// Name of parameter to display
        /// </summary>
        private string displayName;
        /// <summary>
        /// Unit of measurement of parameter
        /// </summary>
        private string displayUnits;

        /// <summary>
        /// Gets the display name of the parameter
        /// </summary>
        public string DisplayName
        {
            // A default-constructed struct returns null here, while GetParameterDisplayInfo uses
            // empty strings for unknown tokens.
            get { return displayName; }
        }

        /// <summary>
        /// Gets the display unit of measurement of the parameter
        /// </summary>
        public string DisplayUnits
        {
            get { return displayUnits; }
        }

        /// <summary>
        /// Initializes a new instance of the ParameterDisplayInfo structure
        /// </summary>
        /// <param name="displayName">Name of parameter to display</param>
        /// <param name="displayUnits">Unit of measurement of parameter</param>
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            this.displayName = displayName;
            this.displayUnits = displayUnits;
        }
    }
    /// <summary>
    /// Stores External file Data to INSITE and ECM
    /// </summary>
    public class ExternalFileData
    {
        private string ecmCode;

        /// <summary>
        /// ECMCode
        /// </summary>
        public string ECMCode
        {
            get { return ecmCode; }
            set { ecmCode = value; }
        }

        private string engineRunTime;

        /// <summary>
        /// Engine Runtime
        /// </summary>
        public string EngineRunTime
        {
            get { return engineRunTime; }
            set { engineRunTime = value; }
        }

        private string systemSerialNumber;

        /// <summary>
        /// system serial number
        /// </summary>
        public string SystemSerialNumber
        {
            get { return systemSerialNumber; }
            set { systemSerialNumber = value; }
        }

        private string engineDistance;

        /// <summary>
        /// Engine Distance
        /// </summary>
        public string EngineDistance
        {
            get { return engineDistance; }
            set { engineDistance = value; }
        }

        private string teststatus;

        /// <summary>
        /// teststatus
        /// </summary>
        public string Teststatus
        {
            get { return teststatus; }
            set { teststatus = value; }
        }
    }
    #endregion
    /// <summary>
    /// The AdefSystemLeakTestLogic class
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComVisible(true),
    ProgId("Torlalor.ADEFSystemLeakTestLogic.1"),
    Guid("4532875A-4364-4252-A754-00879329C38C")]
    public class AdefSystemLeakTestLogic : ECMTestHelper, IAdefSystemLeakTestLogic
    {
        /// <summary>
        /// Monitor mananger
        /// </summary>
        private IMonitorManager monitorManager;

        /// <summary>
        /// lock object.
        /// </summary>
        private object anyObject = new object();

        /// <summary>
        /// TestStatusUpdated is an event you can register for separate from the MonitorUpdated event.
        /// This allows the UI to refresh the test status parameter when the test is not active.
        /// </summary>
        private EventHandler<TestStatusUpdatedEventArgs> testStatusUpdated;
        /// <summary>
        /// It updates TestStatus while test is running.
        /// </summary>
        private EventHandler<TestStatusUpdatedEventArgs> testStatusUpdatedWhileTestRunning;
        /// <summary>
        /// ErrorOccurred is used to notify the UI that an error occurred.
        /// </summary>
        private EventHandler<ErrorOccurredEventArgs> errorOccurred;
        /// <summary>
        /// MonitorUpdated provides a registerable way to update token values
        /// in the UI.
        /// </summary>
        private EventHandler<MonitorUpdatedEventArgs> monitorUpdated;
        /// <summary>
        /// Global variable Test Status Value
        /// </summary>
        private TestStatusValue testStatusValue;
        /// <summary>
        /// Handles the DataChanged event of the MonitorManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MonitorDataChangedEventArgs" /> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MonitorManager_DataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            try
            {
                switch (e.Parameters.ParameterId)
                {
                    case AdefSystemLeakTestToken.DefPressure:
                    case AdefSystemLeakTestToken.TestCounts:
                    case AdefSystemLeakTestToken.TestStatus:
                    case AdefSystemLeakTestToken.DoserState:
                        // These four tokens are forwarded with their raw, unformatted value. The
                        // start/stop and response tokens registered in StartTest have no case here
                        // and are ignored.
                        OnMonitorUpdated(e.Parameters.ParameterId, e.Parameters.Value);
                        // A new test status is evaluated: a final result ends the test.
                        if (e.Parameters.ParameterId == AdefSystemLeakTestToken.TestStatus)
                            GetTestStatus();
                        break;
                    case AdefSystemLeakTestToken.TestEnable:
                        {
                            // TestEnable is compared with "1" in invariant culture. Any other
                            // value, including null, is shown as disabled. The UI receives the
                            // resource text, not the raw value.
                            if (e.Parameters.Value == AdefSystemLeakTestConstant.TestIsEnabled.ToString(CultureInfo.InvariantCulture))
                                OnMonitorUpdated(AdefSystemLeakTestToken.TestEnable, Jalrovio.Properties.Resources.TestEnabled);
                            else
                                OnMonitorUpdated(AdefSystemLeakTestToken.TestEnable, Jalrovio.Properties.Resources.TestDisabled);
                            break;
                        }
                }
            }
            #region Error Handling
            catch (ExternalException exception)
            {
                // External and out-of-memory failures are logged and also raised to the UI as
                // active-severity errors.
                ErrorLogManager.Instance.Create(GenerateMessage(Jalrovio.Properties.Resources.TransmitExceptionCommon));
                AdefSystemLeakTestError str = new AdefSystemLeakTestError(AdefSystemLeakTestErrorSeverity.active, Jalrovio.Properties.Resources.MonitorUpdateError, ErrorGenerator.GenerateExceptionError(exception), exception);
                OnErrorOccurred(str);
            }
            catch (OutOfMemoryException exception)
            {
                ErrorLogManager.Instance.Create(GenerateMessage(Jalrovio.Properties.Resources.ItemRealAfterPropChangeException));
                AdefSystemLeakTestError str = new AdefSystemLeakTestError(AdefSystemLeakTestErrorSeverity.active, Jalrovio.Properties.Resources.MonitorUpdateError, ErrorGenerator.GenerateExceptionError(exception), exception);
                OnErrorOccurred(str);
            }
            catch (Exception exception)
            {
                // Any other exception only has its stack trace logged, and no ErrorOccurred is
                // raised.
                ErrorLogManager.Instance.Create(GenerateMessage(exception.StackTrace));
            }
            #endregion
        }
        /// <summary>
        /// Called when a property has changed. Implement any logic here that needs
        /// to happen whenever our UIEnabled flag changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPropertyChanged()
        {
            // Notifications follow the UI-enabled flag of the base class.
            IsNotifierEnabled = base.UIEnabled;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="AdefSystemLeakTestLogic" /> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AdefSystemLeakTestLogic()
        {
            // give the user a way to access the properties of the class, aside from the test
            IsDebugEnabled = true;
        }
        /// <summary>
        /// Initializes this instance with the specified information
        /// </summary>
        /// <param name="regKeyPath">Path for registry key containing paths for dependenct DLLs</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init(string regKeyPath)
        {
            // Debug logging is switched on before base.Init runs.
            DebugLoggingEnabled = true;
            base.Init(regKeyPath);

            // Create the monitor manger
            monitorManager =
                ComponentFactory.CreateComponent(ComponentNames.MonitorManagerComponent)
                    as IMonitorManager;
            monitorManager.ComponentName =
                ComponentFactory.ComponentNameMonitorManagerComponent;
            // The poll rate and update interval come from the constants class, as 0 and 1000.
            monitorManager.SetPollRate = AdefSystemLeakTestConstant.PollingRate;
            monitorManager.UpdateInerval = AdefSystemLeakTestConstant.UpdateRate;

            // Set up the monitor manager data changed event handler. The logic will
            // bubble up certain changes to the UI.
            monitorManager.DataChanged +=
                MonitorManager_DataChanged;

            monitorManager.UIEnabled = true;
            // Marked loaded only after the monitor manager is created, configured and subscribed.
            // An exception above leaves this flag unset.
            IsDependentComponentLoaded = true;
        }
        /// <summary>
        /// Called when this object is being unloaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void UnLoad()
        {
            base.UnLoad();
        }
        /// <summary>
        /// This procedure is called to determine if the test is supported.
        /// </summary>
        /// <returns>Returns true if the test is supported</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsTestSupported()
        {
            // Always true, with no check of the connected ECM.
            return true;
        }

        /// <summary>
        /// Gets the name of a token and returns its name and units as a struct
        /// </summary>
        /// <param name="parameterId">The identifier of the parameter to query values for.</param>
        /// <returns>Name of parameter and units for parameter value</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            // Unknown tokens get an empty name and empty units, and no monitor is requested for
            // them.
            ParameterDisplayInfo returnValue = new ParameterDisplayInfo("", "");

            switch (parameterId)
            {
                case AdefSystemLeakTestToken.DefPressure:
                    // Units always come from the live monitor, while the display name comes from
                    // resources.
                    returnValue = new ParameterDisplayInfo(Jalrovio.Properties.Resources.ParameterClosedLoopDefPressure,
                        monitorManager.RequestMonitor(parameterId).Parameters.Units);
                    break;
                case AdefSystemLeakTestToken.TestCounts:
                    returnValue = new ParameterDisplayInfo(Jalrovio.Properties.Resources.ParameterTestCounts,
                        monitorManager.RequestMonitor(parameterId).Parameters.Units);
                    break;
                case AdefSystemLeakTestToken.TestStatus:
                    returnValue = new ParameterDisplayInfo(Jalrovio.Properties.Resources.ParameterTestStatus,
                        monitorManager.RequestMonitor(parameterId).Parameters.Units);
                    break;
                case AdefSystemLeakTestToken.DoserState:
                    returnValue = new ParameterDisplayInfo(Jalrovio.Properties.Resources.ParameterDoserState,
                        monitorManager.RequestMonitor(parameterId).Parameters.Units);
                    break;
            }
            return returnValue;
        }
        /// <summary>
        /// Starts the test.
        /// </summary>
        /// <returns>Status of the test.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TestStatusValue StartTest()
        {
            TestStatusValue status = TestStatusValue.NotStarted;
            try
            {
                // The test starts only when TestEnable reads exactly "1". Otherwise the method
                // returns NotStarted and leaves the current registrations untouched. A null Value
                // throws here and falls to the general catch, which returns Undefined.
                if (monitorManager.RequestMonitor(AdefSystemLeakTestToken.TestEnable).Parameters.Value.ToString() == AdefSystemLeakTestConstant.TestIsEnabled.ToString(CultureInfo.InvariantCulture))
                {
                    // Every earlier registration is cleared first, so only the start/stop command
                    // with its response token and the five monitored tokens remain registered for
                    // this run.
                    monitorManager.UnregisteredRegisteredTokens();
                    monitorManager.RegisteredToken(AdefSystemLeakTestToken.StartStop, AdefSystemLeakTestToken.OperationResponse);
                    monitorManager.RegisteredToken(AdefSystemLeakTestToken.TestEnable);
                    monitorManager.RegisteredToken(AdefSystemLeakTestToken.TestCounts);
                    monitorManager.RegisteredToken(AdefSystemLeakTestToken.TestStatus);
                    monitorManager.RegisteredToken(AdefSystemLeakTestToken.DoserState);
                    monitorManager.RegisteredToken(AdefSystemLeakTestToken.DefPressure);

                    // Started is set only if StartTestSequence returns without throwing.
                    StartTestSequence();
                    status = TestStatusValue.Started;
                }
            }
            #region Error Handling
            catch (ArgumentOutOfRangeException exception)
            {
                ErrorLogManager.Instance.Create(GenerateMessage(Jalrovio.Properties.Resources.StartTestArgumentOutOfRangeException));
                AdefSystemLeakTestError str = new AdefSystemLeakTestError(AdefSystemLeakTestErrorSeverity.active, Jalrovio.Properties.Resources.StartTestError, ErrorGenerator.GenerateExceptionError(exception), exception);
                OnErrorOccurred(str);
                status = TestStatusValue.Undefined;
            }
            catch (TimeoutException exception)
            {
                ErrorLogManager.Instance.Create(GenerateMessage(Jalrovio.Properties.Resources.StartTestTimeoutException));
                AdefSystemLeakTestError str = new AdefSystemLeakTestError(AdefSystemLeakTestErrorSeverity.active, Jalrovio.Properties.Resources.StartTestError, ErrorGenerator.GenerateExceptionError(exception), exception);
                OnErrorOccurred(str);
                status = TestStatusValue.Undefined;
            }
            catch (ExternalException exception)
            {
                ErrorLogManager.Instance.Create(GenerateMessage(Jalrovio.Properties.Resources.StartTestExternalException));
                AdefSystemLeakTestError str = new AdefSystemLeakTestError(AdefSystemLeakTestErrorSeverity.active, Jalrovio.Properties.Resources.StartTestError, ErrorGenerator.GenerateExceptionError(exception), exception);
                OnErrorOccurred(str);
                status = TestStatusValue.Undefined;
            }
            catch (OutOfMemoryException exception)
            {
                ErrorLogManager.Instance.Create(GenerateMessage(Jalrovio.Properties.Resources.StartTestOutOfMemoryException));
                AdefSystemLeakTestError str = new AdefSystemLeakTestError(AdefSystemLeakTestErrorSeverity.active, Jalrovio.Properties.Resources.StartTestError, ErrorGenerator.GenerateExceptionError(exception), exception);
                OnErrorOccurred(str);
                status = TestStatusValue.Undefined;
            }
            catch (Exception e)
            {
                ErrorLogManager.Instance.Create(GenerateMessage(e.StackTrace));
                status = TestStatusValue.Undefined;
            }
            #endregion

            return status;
        }
        /// <summary>
        /// This procedure is called to stop the test.
        /// </summary>
        /// <returns>Returns true if the test is stopped successfully</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StopTest()
        {
            // Always returns true. Exceptions from StopTestSequence reach the caller uncaught.
            StopTestSequence();
            return true;
        }
        /// <summary>
        /// Determines whether [is simulator connection].
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsSimulatorConnection()
        {
            // Read straight from the monitor manager, so Init must have run first.
            return monitorManager.IsSimulatorStarTConnection;
        }

        /// <summary>
        /// Gets the latest value stored in the monitor. It grabs the data from
        /// the monitor and formats it so it can easily be shown in the UI.
        /// </summary>
        /// <param name="tokenId">The token identifier of the token corresponding to the
        /// value you want to retrieve.</param>
        /// <returns>The latest value stored in the monitor</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDisplayValue(string tokenId)
        {
            // The null check runs before Trim, so only a null value is blanked.
            // RequestMonitor is called even when the result will be empty.
            string value = GetMonitorValue(tokenId, ValueType.String) as string;
            Parameters parameters = monitorManager.RequestMonitor(tokenId).Parameters;

            if (value == null)
                return string.Empty;
            value = value.Trim();

            switch (tokenId)
            {
                case AdefSystemLeakTestToken.DefPressure:
                    {
                        // Only pressure is rounded. Other tokens are shown as trimmed text.
                        value = LogicHelper.RoundInst(value);
                        break;
                    }
            }

            // This formats the return value as the value followed by its units

            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", value, parameters.Units);
        }

        /// <summary>
        /// This function is used only in the User Interface. It will read the values of
        /// ECM Code, SerialNumber, Test Status, Engine Distance and Engine Runtime
        /// and return them to INSITE in a struct for writing to the external CSV file.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExternalFileData GetExternalFileData()
        {
            // These are raw monitor values with no trimming or rounding, unlike GetDisplayValue.
            // Teststatus therefore holds the ECM text such as "2".
            return new ExternalFileData
            {
                ECMCode = WriteToCell(AdefSystemLeakTestToken.ECMCodeToken),
                SystemSerialNumber = WriteToCell(AdefSystemLeakTestToken.SystemSerialNumberToken),
                Teststatus = WriteToCell(AdefSystemLeakTestToken.TestStatus),
                EngineDistance = WriteToCell(AdefSystemLeakTestToken.EngineDistanceToken),
                EngineRunTime = WriteToCell(AdefSystemLeakTestToken.EngineRuntimeToken)
            };
        }
        /// <summary>
        /// Pass the token and return its MonitorManager Value
        /// </summary>
        /// <param name="tokenType">Token Type</param>
        /// <returns>its MonitorManager Value</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string WriteToCell(string tokenType)
        {
            // Returns the monitor value as it stands, which may be null.
            return monitorManager.RequestMonitor(tokenType).Parameters.Value;
        }
        /// <summary>
        /// Reads the test status off the ECM and updates the UI with the
        /// latest test status value.
        /// </summary>
        /// <returns>Status of the test.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TestStatusValue GetTestStatus()
        {
            // Maps the raw status text: "0" gives NotStarted, "1" Passed, "-1" Failed and "2"
            // Underway. Any other text, including null, returns NotStarted and raises no
            // running-test event.
            TestStatusValue status = TestStatusValue.NotStarted;
            string testStatus = monitorManager.RequestMonitor(AdefSystemLeakTestToken.TestStatus).Parameters.Value;

            // Raised before the new reading is evaluated, and it carries the stored
            // testStatusValue rather than the value just read.
            OnTestStatusUpdated();

            if (testStatus == "0")
            {
                status = TestStatusValue.NotStarted;
                OnTestStatusUpdatedWhileTestRunning(TestStatusValue.NotStarted);
            }
            else
            {
                if (testStatus == "1")
                {
                    // On a final result the status token is unregistered and values are reset
                    // before the dialog opens. MessageBox.Show is modal, so StopTest runs only
                    // after the user presses OK.
                    monitorManager.UnregisteredToken(AdefSystemLeakTestToken.TestStatus);
                    status = TestStatusValue.Passed;
                    ResetValues();
                    MessageBox.Show(Jalrovio.Properties.Resources.TestCompletedPassed, Jalrovio.Properties.Resources.TestResultAlertPopUp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    StopTest();
                }
                if (testStatus == "-1")
                {
                    monitorManager.UnregisteredToken(AdefSystemLeakTestToken.TestStatus);
                    status = TestStatusValue.Failed;
                    ResetValues();
                    MessageBox.Show(Jalrovio.Properties.Resources.TestCompletedFailed, Jalrovio.Properties.Resources.TestResultAlertPopUp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    StopTest();
                }
                if (testStatus == "2")
                {
                    status = TestStatusValue.Underway;
                    OnTestStatusUpdatedWhileTestRunning(TestStatusValue.Underway);
                }
            }
            return status;
        }

        /// <summary>
        /// Check for a change in the test Status. If the ECM test status has changed, stop the test if
        /// we have reached a Complete Status, or update the test status on the grid.
        /// </summary>
        /// <param name="state">The state.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMonitorUpdated(AdefTestState state)
        {
            // Acts only when the status differs from the stored one, so a repeated value never
            // calls StopTest twice. Statuses not listed below leave the stored value unchanged.
            if (testStatusValue != state.TestStatus)
            {
                switch (state.TestStatus)
                {
                    case TestStatusValue.NotStarted:
                        testStatusValue = state.TestStatus;
                        break;
                    case TestStatusValue.Started:
                        testStatusValue = state.TestStatus;
                        break;
                    // For Passed, Failed and Timeout, StopTest runs before the stored value
                    // changes. If StopTest throws, the old value is kept and the same status will
                    // try again on its next report. TooCold and TooSmoky store first, so a throw
                    // there still records them.
                    case TestStatusValue.Passed:
                        StopTest();
                        testStatusValue = state.TestStatus;
                        break;
                    case TestStatusValue.Failed:
                        StopTest();
                        testStatusValue = state.TestStatus;
                        break;
                    case TestStatusValue.Timeout:
                        StopTest();
                        testStatusValue = state.TestStatus;
                        break;
                    case TestStatusValue.Overruled:
                        testStatusValue = state.TestStatus;
                        break;
                    case TestStatusValue.Underway:
                        testStatusValue = state.TestStatus;
                        break;
                    case TestStatusValue.TooCold:
                        testStatusValue = state.TestStatus;
                        StopTest();
                        break;
                    case TestStatusValue.TooSmoky:
                        testStatusValue = state.TestStatus;
                        StopTest();
                        break;
                    case TestStatusValue.NSCTooLow:
                        testStatusValue = state.TestStatus;
                        break;
                    case TestStatusValue.NSCTooHigh:
                        testStatusValue = state.TestStatus;
                        break;
                    case TestStatusValue.NotPrimed:
                        testStatusValue = state.TestStatus;
                        break;
                    case TestStatusValue.EngineMisfire:
                        testStatusValue = state.TestStatus;
                        break;
                }
            }
        }

        /// <summary>
        /// Occurs when the test status is updated
        /// </summary>
        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated
        {
            add
            {
                // Adds and removes are serialized on anyObject. Combine and Remove build a new
                // delegate each time, so concurrent subscribers are not lost.
                lock (anyObject)
                {
                    testStatusUpdated = (EventHandler<TestStatusUpdatedEventArgs>)System.Delegate.Combine(testStatusUpdated, value);
                }
            }

            remove
            {
                lock (anyObject)
                {
                    testStatusUpdated = (EventHandler<TestStatusUpdatedEventArgs>)System.Delegate.Remove(testStatusUpdated, value);
                }
            }
        }
        /// <summary>
        /// Occurs when the test status is updated while test is in progress.
        /// ex: Test counts changed while test is running.
        /// </summary>
        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdatedWhileTestRunning
        {
            add
            {
                lock (anyObject)
                {
                    testStatusUpdatedWhileTestRunning = (EventHandler<TestStatusUpdatedEventArgs>)System.Delegate.Combine(testStatusUpdatedWhileTestRunning, value);
                }
            }

            remove
            {
                lock (anyObject)
                {
                    testStatusUpdatedWhileTestRunning = (EventHandler<TestStatusUpdatedEventArgs>)System.Delegate.Remove(testStatusUpdatedWhileTestRunning, value);
                }
            }
        }
        /// <summary>
        /// Occurs when an error occurs.
        /// </summary>
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred
        {
            add
            {
                lock (anyObject)
                {
                    errorOccurred = (EventHandler<ErrorOccurredEventArgs>)System.Delegate.Combine(errorOccurred, value);
                }
            }

            remove
            {
                lock (anyObject)
                {
                    errorOccurred = (EventHandler<ErrorOccurredEventArgs>)System.Delegate.Remove(errorOccurred, value);
                }
            }
        }
        /// <summary>
        /// Occurs when monitor is updated
        /// </summary>
        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated
        {
            add
            {
                lock (anyObject)
                {
                    monitorUpdated = (EventHandler<MonitorUpdatedEventArgs>)System.Delegate.Combine(monitorUpdated, value);
                }
            }

            remove
            {
                lock (anyObject)
                {
                    monitorUpdated = (EventHandler<MonitorUpdatedEventArgs>)System.Delegate.Remove(monitorUpdated, value);
                }
            }
        }
        /// <summary>
        /// Trigger Error Event Handler.
        /// </summary>
        /// <param name="error">Error Message</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnErrorOccurred(AdefSystemLeakTestError error)
        {
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot leave a null delegate. Raising is not done under the lock.
            EventHandler<ErrorOccurredEventArgs> handler = errorOccurred;
            if (handler != null)
            {
                handler(this, new ErrorOccurredEventArgs(error));
            }
        }
        /// <summary>
        /// Trigger TestStatus Update notification.
        /// </summary>
        /// <param name="status">Current Test status</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTestStatusUpdatedWhileTestRunning(TestStatusValue status)
        {
            // The same local-copy pattern applies. With no subscribers the call does nothing.
            EventHandler<TestStatusUpdatedEventArgs> handler = testStatusUpdatedWhileTestRunning;
            if (handler != null)
            {
                handler(this,
                    new TestStatusUpdatedEventArgs(status));
            }
        }
        /// <summary>
        /// Trigger TestStatus Update notification with the current test status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTestStatusUpdated()
        {
            EventHandler<TestStatusUpdatedEventArgs> handler = testStatusUpdated;
            if (handler != null)
            {
                // Always reports the stored testStatusValue, which only
                // OnMonitorUpdated(AdefTestState) changes.
                handler(this,
                    new TestStatusUpdatedEventArgs(testStatusValue));
            }
        }
        /// <summary>
        /// Trigger Monitor Update notification.
        /// </summary>
        /// <param name="parameterId">Parameter Id</param>
        /// <param name="value">The value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMonitorUpdated(string parameterId, string value)
        {
            EventHandler<MonitorUpdatedEventArgs> handler = monitorUpdated;
            if (handler != null)
            {
                handler(this,
                    new MonitorUpdatedEventArgs(parameterId, value));
            }
        }
    }
}
