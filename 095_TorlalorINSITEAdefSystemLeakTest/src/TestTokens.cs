/*
 * Compile-time constants for the leak test: row and column indices for the monitor grid, timing
 * and limit values, export file naming and paths, and the parameter tokens that TestPresenter
 * passes to performance-check reads and kernel service queries.
 */
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.CSSHelperComponent;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.Common;
using System.Windows.Forms;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
    #region Constants
    internal static partial class TestConstants
    {


        public const int MonitorPollingRate = 0;
        public const int MonitorUpdateRate = 1000;
        public const int TestIsEnabled = 1;
        /// <summary>
        /// MonitorGridRowIndex and ValueColumnIndex locate the cell that OnTestMonitorUpdate writes
        /// counts into: row 0, column 1.
        /// </summary>
        public const int MonitorGridRowIndex = 0;
        public const int NameColumnIndex = 0;
        public const int ValueColumnIndex = 1;
        public const int UnitsColumnIndex = 2;
        public const int UISeparationGap = 6;
        public const int SampleMonitorRowNumber = 3;
        public const int PressureRowIndex = 1;
        public const int CountRow = 2;
        public const int PrimedTimeLimit = 1200;
        public const int OperationSuccess = 0;
        public const int InvalidApplicationState = 0xFFFD;
        public const int OperationID = 0x77;
        /// <summary>
        /// These two strings equal the literals that TestPresenter's stream reader passes to
        /// UserRegistryProvider.GetRegPath, so editing them here does not change that lookup.
        /// </summary>
        public const string UserRegPath = "SOFTWARE\\Torlalor\\Valnero\\INSITE\\6.0\\System\\Kernel\\CS\\Paths";
        public const string RegkeyPath = "Libraries";
        public const string DefaultPath = "C:\\Valnero\\INSITE\\";
        public const string FolderName = "Logs";
        public const string DoubleSlash = "\\";
        /// <summary>
        /// Used both to join the stream lines and as the split character, so each line and each
        /// field inside it becomes its own element.
        /// </summary>
        public const string Comma = ",";
        public const string Dash = "-";
        public const string NewLine = "\n";
        /// <summary>
        /// Yields a 15-character stamp: eight date digits, a dash, then six time digits on a
        /// 24-hour clock.
        /// </summary>
        public const string DateTimeFormat = "yyyyMMdd-HHmmss";
        public const string File_Prefix = "DEFLT-658";
        public const string CommonSep = "sep=,";
        public const string TargetPath = "Torlalor_Inc\\CIC\\Export";
    }
    #endregion Constants

    internal static class TestTokens
    {


        /// <summary>
        /// Tokens are strings because they are passed as parameter names to PerformanceCheckRead
        /// and the kernel service; TestStateToken is the only int.
        /// </summary>
        public const string TestEnable = "16825834";
        public const string TestUserSelective = "16825951";
        public const string TestCounts = "16825950";
        public const string TestStatus = "16825952";
        public const string TestMaxRetries = "16825953";
        public const string DoserState = "16823953";
        public const string DefPressure = "16808328";
        public const int TestStateToken = 16788037;
        public const string SystemSerialNumberToken = "16785851";
        public const string EngineDistanceToken = "16789270";
        public const string ECMCodeToken = "16777346";
        public const string EngineRuntimeToken = "16777244";
    }


}
