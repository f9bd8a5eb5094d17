/*
 * Holds the event arguments that carry initialization values and a replacement model, plus the
 * test's fixed numbers and strings. TestConstants is internal, so only this assembly uses it.
 */
using System;

namespace Torlalor.INSITE.CompressorBypassValveOverrideTest
{
    #region Event Arguements
    /// <summary>
    /// Read-only once constructed. The presenter's Init handler ignores these values and calls
    /// Exit.
    /// </summary>
    public class InitArgs : EventArgs
    {
        public string RegKeyPath { get; }
        public Torlalor.INSITE.CNL.Errors.IErrorDisplay ErrorDisplay { get; }
        public object Kernel { get; }
        public InitArgs(string regKeyPath, Torlalor.INSITE.CNL.Errors.IErrorDisplay errorDisplay, object kernel)
        {
            RegKeyPath = regKeyPath;
            ErrorDisplay = errorDisplay;
            Kernel = kernel;
        }
    }
    
    public class SetModelArgs : EventArgs
    {
        public ITestModel TestSetModel
        {
            get;
        }
        public SetModelArgs(ITestModel testSetModel)
        {
            TestSetModel = testSetModel;
        }
    }
    #endregion
    internal static class TestConstants
    {
        /// <summary>
        /// Milliseconds between monitor timer ticks. Init assigns it as the timer interval.
        /// </summary>
        public const int MonitorUpdateRate = 1000;      // in ms (it was 0, an interval the timer refuses)
        /// <summary>
        /// RunTest answers with this ErrorCode when the operation succeeds. Any other code shows
        /// the command failure message.
        /// </summary>
        public const int OperationSuccess = 0;
        public const int InvalidApplicationState = 65533;
        public const int OperationID = 128;
        public const string ExportPath = "Valnero\\INSITE\\Logs";
        public const string hypen = "-";
        public const string backSlash = "\\";
        public const string Colon = ":";
        public const string Comma = ",";
        public const string CSVFormat = ".csv";
        public const string CSVFilePrefix = "DT-CBVO";
        public const string space = " ";
        public const string TargetPath = @"Torlalor_Inc\CIC\Export\";
        public const string FaultActive = "1";
    }
}
