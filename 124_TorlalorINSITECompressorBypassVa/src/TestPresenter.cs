using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows.Forms;

namespace Torlalor.INSITE.CompressorBypassValveOverrideTest
{
    /// <summary>
    /// The presenter's second piece: the monitor (the override's status, the valve's position, the
    /// ambient air temperature and the ECM-fault indicator, read from the ECM on the timer), the
    /// test's data files and the end of the page's work.
    /// </summary>
    public partial class TestPresenter
    {
        /// <summary>
        /// Reads the override's status and the valve's position (updateView), the ambient air
        /// temperature and the ECM's faults, and shows them. True when the override of the
        /// operation runs; once the ECM reports it no longer runs, the monitor timer stops.
        /// </summary>
        private bool RequestService(int operationId)
        {
            if (operationId != TestConstants.OperationID || _testModel == null || !_testModel.CheckConnection())
            {
                return false;
            }

            updateView(this, EventArgs.Empty);
            ModelAmbientAirTempUpdated(this, EventArgs.Empty);
            if (_testModel.GetECMFaultCodeData().Any(fault => fault.FaultActive == TestConstants.FaultActive))
            {
                _testView.SetECMFaultActive();
            }

            _testRunning = _testModel.TestStatus == TestStatus.Running;
            _testView.SetStopButtonEnabledState(_testRunning);
            if (!_testRunning && _timer != null)
            {
                _timer.Enabled = false;
            }

            return _testRunning;
        }

        /// <summary>
        /// The monitor timer (on a pool thread): the values are read and shown on the page's thread.
        /// </summary>
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            ISynchronizeInvoke page = _testView as ISynchronizeInvoke;
            Control control = _testView as Control;
            if (page == null || (control != null && (control.IsDisposed || !control.IsHandleCreated)))
            {
                return;
            }

            try
            {
                page.BeginInvoke((MethodInvoker)delegate
                {
                    if (_timer != null && _timer.Enabled)
                    {
                        RequestService(TestConstants.OperationID);
                    }
                }, null);
            }
            catch (InvalidOperationException)
            {
                // The page closed meanwhile.
            }
        }

        private void RaiseTestStatusUpdated()
        {
            // The model's TestStatusUpdated, which the presenter follows, shows the status.
            _testModel.CheckTestStatus();
        }

        private void RaiseValvePositionUpdated()
        {
            ModelBypassValveStateUpdated(this, new ValvePositionUpdatedEventArgs(_testModel.BypassValveState));
        }

        /// <summary>
        /// The folder the summary files are exported to, under the user's documents.
        /// </summary>
        private string GetExportPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), TestConstants.TargetPath);
        }

        /// <summary>
        /// The folder of the detailed data files, under the user's documents.
        /// </summary>
        private static string GetLogPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), TestConstants.ExportPath + TestConstants.backSlash);
        }

        private string GetSummaryFile(string strDate)
        {
            return GetExportPath() + TestConstants.CSVFilePrefix + TestConstants.hypen + strDate + TestConstants.CSVFormat;
        }

        private string GetDetailedFile()
        {
            return GetLogPath() + _testModel.GetExternalFileName();
        }

        /// <summary>
        /// Adds a row to the summary file of the date; a new file starts with the tool's version.
        /// </summary>
        private void WriteSummaryDataToFile(StringBuilder str, string strDate)
        {
            string file = GetSummaryFile(strDate);
            if (!File.Exists(file))
            {
                str.Insert(0, EventStrings.Text(MessageIDs.ToolVersion) + TestConstants.Comma + _testModel.GetCurrentToolVersion() + Environment.NewLine);
            }

            WriteToFile(file, str.ToString());
        }

        /// <summary>
        /// Adds a row to the detailed data file; an empty text clears the file.
        /// </summary>
        private void WriteDetailedDataToFile(object sender, string strText)
        {
            string file = GetDetailedFile();
            if (string.IsNullOrEmpty(strText))
            {
                DeleteFile(file);
                UpdateLogger(file + " cleared");
                return;
            }

            WriteToFile(file, strText);
        }

        private void WriteToFile(string file, string row)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.AppendAllText(file, row + Environment.NewLine);
                UpdateLogger(file + ": " + row);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                _errorDisplay.ShowError(ex);
            }
        }

        private void DeleteFile(string file)
        {
            try
            {
                File.Delete(file);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                _errorDisplay.ShowError(ex);
            }
        }

        /// <summary>
        /// Removes the summary file of the day.
        /// </summary>
        private void Clear()
        {
            DeleteFile(GetSummaryFile(DateTime.Now.ToString("MM-dd-yyyy", CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Removes the summary and the detailed data files of the day.
        /// </summary>
        private void ClearAllData()
        {
            Clear();
            WriteDetailedDataToFile(this, string.Empty);
        }

        /// <summary>
        /// Ends the page's work: a running override is stopped, the monitor ends and the common log
        /// is closed.
        /// </summary>
        private void Exit()
        {
            if (_testModel != null && _timer != null)
            {
                if (_testModel.CurrentTestState == TestState.Running)
                {
                    StopTest();
                }

                _testModel.StopMonitoring(true);
            }

            if (_timer != null)
            {
                _timer.Enabled = false;
                _timer.Elapsed -= OnTimerElapsed;
                _timer.Dispose();
                _timer = null;
            }

            CommonLogger.GetInstance().Close();
        }
    }
}
