using System;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest
{
    /// <summary>
    /// Token constants for the EACAS test
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// Monitor status
        /// </summary>
        public const string TestStatus = ("16827569");

        /// <summary>
        /// Enable/disable the test on the data link
        /// </summary>
        public const string TestEnable = "16827565";

        /// <summary>
        /// User selection
        /// </summary>
        public const string TestUserSelective = "16827566";

        /// <summary>
        /// Endine compression test steps status report
        /// </summary>
        public const string ECTestStatus = "16827576";

        /// <summary>
        /// Start / Stop endine compression test steps
        /// </summary>
        public const string ECTestEnable = "16827575";

        /// <summary>
        /// Enriched air intake system leakage test steps status report
        /// </summary>
        public const string ELTestStatus = "16827578";

        /// <summary>
        /// Start / Stop enriched air intake system leakage test steps
        /// </summary>
        public const string ELTestEnable = "16827577";

        /// <summary>
        /// Intake manifold leakage during engine cranking test steps status report
        /// </summary>
        public const string ILTestStatus = "16827580";

        /// <summary>
        /// Start / Stop intake manifold leakage during engine cranking test steps
        /// </summary>
        public const string ILTestEnable = "16827579";

        /// <summary>
        /// Exhaust Gas Recirculation Restriction test steps status report
        /// </summary>
        public const string EGRRTestStatus = "16827582";

        /// <summary>
        /// Start / Stop Exhaust Gas Recirculation Restriction test steps
        /// </summary>
        public const string EGRRTestEnable = "16827581";

        /// <summary>
        /// Engine pressure and manifold pressure at Key ON status
        /// </summary>
        public const string EMPAtKeyOn = "16827586";

        /// <summary>
        /// Intake manifold pressure under the Key ON status
        /// </summary>
        public const string IMPAtKeyOn = "16827587";

        /// <summary>
        /// Engine speed T/M value
        /// </summary>
        public const string EngineSpeed = "16782467";

        /// <summary>
        /// Coolant Temperature T/M value
        /// </summary>
        public const string CoolantTemp = "16781707";

        /// <summary>
        /// Battery Voltage T/M value
        /// </summary>
        public const string BatteryVoltage = "16788754";

        /// <summary>
        /// Number of Cylinders
        /// </summary>
        public const string NumberOfCylinders = "16788878";

        /// <summary>
        /// Engine compression test result
        /// </summary>
        public const string EngineCompressionTestResult = "16827584";

        /// <summary>
        /// Starter Cool Down Time Remaining
        /// </summary>
        public const string StarterCooldownTimeRemaining = "16827583";

        /// <summary>
        /// System serial number
        /// </summary>
        public const string SystemSerialNumber = "16785851";

        /// <summary>
        /// ECAHS Test Log
        /// </summary>
        public const string ECAHSTestLog = "16827570";

        /// <summary>
        /// Relative compression test
        /// </summary>
        public const string RelativeCompressionTest = "16827762";

        /// <summary>
        /// C-Temperature Warning Threshold
        /// </summary>
        public const string CTempWarningThreshold = "16827596";

        /// <summary>
        /// An integer token; the other tokens are decimal strings.
        /// </summary>
        public const int TestStateToken = 0x1002a45;

        /// <summary>
        /// Kept as a string token, as with the other string constants above.
        /// </summary>
        public const string CylinderVectorLog = "16834152";
    }

    /// <summary>
    /// Constants for the EACAS test
    /// </summary>
    internal static class TestConstants
    {
        /// <summary>
        ///  The rate at which monitors should update the page's variable.
        /// </summary>
        public const int MonitorUpdateRate = 0;

        /// <summary>
        /// Zero, like MonitorUpdateRate; that value goes into ByteArray as its second argument when
        /// a label is updated.
        /// </summary>
        public const int MonitorPollingRate = 0;

        public const int OperationSuccess = 0;

        /// <summary>
        /// Error code that comes back when the application state does not allow
        /// connecting with the ECM.
        /// </summary>
        public const int InvalidApplicationState = 0xFFFD;

        public const int OperationID = 185;
        public const int NameColumnIndex = 0;
        public const int ValueColumnIndex = 1;
        public const int UnitsColumnIndex = 2;
        /// <summary>
        /// The cylinder and result columns share index 0 and 1 with the name and value columns,
        /// matching the SetData calls that write row data to those columns.
        /// </summary>
        public const int CylinderColumnIndex = 0;
        public const int ResultColumnIndex = 1;
        public const int FirstRowIndex = 0;
        /// <summary>
        /// The path is a fixed registry path under the HKLM-style SOFTWARE root; changing it moves
        /// where the log path setting is read or stored.
        /// </summary>
        public const string SaveLogDataRegPath = @"SOFTWARE\Torlalor\Intelect\INSITE\6.0\Users\Administrator\Files\Engine Compression and Air Handling";
        public const string Path = "Path";
        public const string space = " ";
        public const int EnumId = 1051;
        /// <summary>
        /// "sep=," written as the first line of a CSV tells a spreadsheet reader that commas
        /// separate the fields.
        /// </summary>
        public const string CommonSep = "sep=,";
        /// <summary>
        /// 0x1A95 is 6805; it selects the resource table used for the Init state message.
        /// </summary>
        public const int ExtensionTISID = 0x00001A95;
    }

    /// <summary> 
    /// Error occurred event arguments for error event
    /// </summary> 
    public class ErrorOccurredEventArgs : EventArgs
    {
        #region Attributes

        /// <summary> 
        /// Test Error 
        /// </summary> 
        private TestError error;

        #endregion Attributes

        #region Constructors

        /// <summary> 
        /// Constructor 
        /// </summary> 
        /// <param name="error">Test Error</param> 
        public ErrorOccurredEventArgs(TestError error)
        {
            // A null error is stored as it is; the handlers that read s.Error dereference it and
            // would throw.
            this.error = error;
        }

        #endregion Constructors

        #region Properties
        /// <summary>
        /// Error property
        /// </summary>
        public TestError Error
        {
            get { return this.error; }
            set { this.error = value; }
        }
        #endregion Properties
    }

    /// <summary>
    /// Run Operation Event Arguments 
    /// </summary> 
    public class RunOperationEventArgs : EventArgs
    {
        #region Attributes

        /// <summary>
        /// Instance of Test Error
        /// </summary>
        private RunOperationEventError error;

        #endregion Attributes

        #region Constructors

        /// <summary>
        /// Constructor for RunOperationEventArgs class
        /// </summary>  
        /// <param name="error">RunOperationEventError</param>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            // A null error is stored as it is; nothing in this class checks for null.
            this.error = error;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Error property
        /// </summary>
        public RunOperationEventError Error
        {
            get { return this.error; }
            set { this.error = value; }
        }

        #endregion Properties
    }

}
