namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.INSITE.CNL.Localization;
    using Torlalor.INSITE.CNL.Factory;
    using System.Globalization;

    /// <summary>
    /// The Test Presenter class: joins the page (ITestView) and the model (ITestModel). It is the built
    /// presenter of the part; the part's TestPresenter.cs is left out of the build, being written against
    /// the view, model and results data source of another test that neither the part's interfaces nor
    /// any other part has.
    /// </summary>
    public class AFTSystemOutNOxSensorTestPresenter : ITestPresenter
    {
        /// <summary>
        /// The Test View.
        /// </summary>
        private ITestView testView;

        /// <summary>
        /// The Test Model.
        /// </summary>
        private ITestModel testModel;

        /// <summary>
        /// The UI String Provider.
        /// </summary>
        private ILocalizedStringProvider stringProvider = null;

        /// <summary>
        /// The Error Display.
        /// </summary>
        private IErrorDisplay errorDisplay = null;

        /// <summary>
        /// The monitor parameters and their rows in the monitor grid.
        /// </summary>
        private Dictionary<string, int> parameters = null;

        /// <summary>
        /// To remember test status
        /// </summary>
        private TestStatus currentTestStatus = TestStatus.Inactive;

        /// <summary>
        /// Initializes a new instance of the AFTSystemOutNOxSensorTestPresenter class.
        /// </summary>
        /// <param name="testView">Test View</param>
        public AFTSystemOutNOxSensorTestPresenter(ITestView testView)
        {
            this.testView = testView;

            // The view's requests come to the presenter.
            this.testView.SetModel += (sender, e) => this.SetModel(e.TestSetModel);
            this.testView.Initialize += (sender, e) => this.Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
            this.testView.LoadUIPage += (sender, e) => this.LoadUIPage();
            this.testView.UnloadUIPage += (sender, e) => this.Unload();
            this.testView.OnStartTest += new EventHandler(this.TestView_StartTest);
            this.testView.OnStopTest += new EventHandler(this.TestView_StopTest);
            this.testView.TestActiveRequested += new EventHandler<FuncArgs>(this.TestView_TestActiveRequested);
            this.testView.CanExitRequested += new EventHandler<FuncArgs>(this.TestView_CanExitRequested);
        }

        /// <summary>
        /// Sets up Test Model.
        /// </summary>
        /// <param name="testModel">The Test Model.</param>
        public void SetModel(ITestModel testModel)
        {
            this.testModel = testModel;
        }

        /// <summary>
        /// Loads the UI Page.
        /// </summary>
        public void LoadUIPage()
        {
            // The monitor rows: one a monitor parameter.
            this.CreateTestParameters();

            // The model handlers are attached before the view is filled, so events the model
            // raises while the view is set up already reach this presenter.
            this.testModel.ErrorOccurred += new EventHandler<ErrorOccurredEventArgs>(this.TestModel_ErrorOccurred);
            this.testModel.ErrorOccurredInOperation += new EventHandler<RunOperationEventArgs>(this.TestModel_RunStatusChanged);
            this.testModel.MonitorUpdated += new EventHandler<MonitorUpdatedEventArgs>(this.TestModel_UpdateMonitorValue);
            this.testModel.TestStatusUpdated += new EventHandler<TestStatusUpdatedEventArgs>(this.TestModel_ActivateTestButton);
            this.testModel.TestStopped += new EventHandler(this.TestModel_TestStopped);

            this.testView.SaveClicked += new EventHandler<System.EventArgs>(this.TestView_SaveClicked);
            this.testView.PrintClicked += new EventHandler<System.EventArgs>(this.TestView_PrintClicked);
            this.testView.PrintPreviewClicked += new EventHandler<System.EventArgs>(this.TestView_PrintPreviewClicked);

            try
            {
                this.testView.SetMonitorGridRowCount(this.parameters.Count + 1);
                this.testView.UpdateGridHeader(this.GetString(MessageIDs.ParameterText), this.GetString(MessageIDs.ValueText), this.GetString(MessageIDs.UnitText));
                foreach (KeyValuePair<string, int> row in this.parameters)
                {
                    ParameterDisplayInfo displayInfo = this.testModel.GetParameterDisplayInfo(row.Key);
                    this.testView.PopulateMonitorGrid(row.Value, displayInfo.DisplayName, displayInfo.DisplayUnit);
                    this.testView.UpdateMonitorGridParameterValue(row.Value, this.DisplayValue(row.Key));
                }

                this.ShowResults();
                this.currentTestStatus = this.testModel.CheckTestStatus();
                this.testView.UpdateStatusArea(this.StatusText(this.currentTestStatus));
            }
            catch (Exception ex)
            {
                this.errorDisplay?.ShowError(ex);
            }
        }

        /// <summary>
        /// Create the Parameters requred for the Test
        /// </summary>
        private void CreateTestParameters()
        {
            // A row for each monitor parameter of the model, from row 1 (row 0 is the header).
            this.parameters = new Dictionary<string, int>();
            foreach (string parameter in this.testModel.SupportedMonitorParametersList)
            {
                this.parameters.Add(parameter, this.parameters.Count + 1);
            }
        }

        /// <summary>
        /// Initializes the test with the ECM.
        /// </summary>
        /// <param name="regKeyPath">Registry Path</param>
        /// <param name="errorDisplayValue">Error Display Value</param>
        /// <param name="kernel">Kernel Object</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            this.stringProvider = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            this.stringProvider.StringTable = Messages.ResourceManager;

            // The host's error display; the page's texts.
            this.errorDisplay = errorDisplayValue as IErrorDisplay;
            this.testView.SetTitle(this.GetString(MessageIDs.Title));
            this.testView.SetSubtitle(this.GetString(MessageIDs.Subtitle));
            this.testView.InitializeUI(this.GetString(MessageIDs.StatusHeader), this.GetString(MessageIDs.MonitorsHeader));
            this.testView.DisplayInformationMessage(this.GetString(MessageIDs.Instructions), this.GetString(MessageIDs.InstructionsHeader));
        }

        /// <summary>
        /// Raised Cyclic test status updated event
        /// </summary>
        /// <param name="o">Initates The Event</param>
        /// <param name="s">Test Status Updated Event Information </param>
        private void TestModel_ActivateTestButton(object o, TestStatusUpdatedEventArgs s)
        {
            // The status the ECM reports is shown and kept for the result summary.
            this.currentTestStatus = s.Status;
            this.testView.UpdateStatusArea(this.StatusText(s.Status));
        }

        /// <summary>
        /// Starts the test.
        /// </summary>
        public void StartTest()
        {
            // To Start the Test
            this.testModel.StartTest();
        }

        /// <summary>
        /// Stops the test.
        /// </summary>
        public void StopTest()
        {
            // To Stop the Test
            this.testModel.StopTest();
            this.LogSummaryReport();
        }

        /// <summary>
        /// Unloads the test.
        /// </summary>
        public void Unload()
        {
            // Release Test Connection
            if (this.testModel != null)
            {
                this.testModel.ErrorOccurred -= new EventHandler<ErrorOccurredEventArgs>(this.TestModel_ErrorOccurred);
                this.testModel.ErrorOccurredInOperation -= new EventHandler<RunOperationEventArgs>(this.TestModel_RunStatusChanged);
                this.testModel.MonitorUpdated -= new EventHandler<MonitorUpdatedEventArgs>(this.TestModel_UpdateMonitorValue);
                this.testModel.TestStatusUpdated -= new EventHandler<TestStatusUpdatedEventArgs>(this.TestModel_ActivateTestButton);
                this.testModel.TestStopped -= new EventHandler(this.TestModel_TestStopped);
            }
        }

        /// <summary>
        /// The Test Model was unable to retrieve the requested monitor or operation data.
        /// </summary>
        /// <param name="o">Initates The Event</param>
        /// <param name="s">Error Occured Event Information</param>
        private void TestModel_ErrorOccurred(object o, ErrorOccurredEventArgs s)
        {
            // The error is shown in the status area and on the error display.
            string text = this.stringProvider.GetString(s.Error.ToString());
            this.testView.UpdateStatusArea(text);
            this.errorDisplay?.ShowError(text);
        }

        /// <summary>
        /// The ECM did not run the test's operation.
        /// </summary>
        /// <param name="o">Initates The Event</param>
        /// <param name="s">Exception Information </param>
        private void TestModel_RunStatusChanged(object o, RunOperationEventArgs s)
        {
            // The ECM did not run the operation: a busy ECM (invalid application state) is named.
            string text = this.testModel.CurrentTestState == TestState.InvalidAppState
                ? this.GetString(MessageIDs.WarningInvalidApplication)
                : this.stringProvider.GetString(s.Error.ToString());
            this.testView.UpdateStatusArea(text);
            this.errorDisplay?.ShowError(text);
        }

        /// <summary>
        /// Handles collection of monitor data to determine if desired readings are met.
        /// </summary>
        /// <param name="o">Initates The Event</param>
        /// <param name="s">Monitor Updates Event Information </param>
        private void TestModel_UpdateMonitorValue(object o, MonitorUpdatedEventArgs s)
        {
            // The monitor row of the parameter shows its new value.
            int row;
            if (this.parameters != null && this.parameters.TryGetValue(s.ParameterId, out row))
            {
                this.testView.UpdateMonitorGridParameterValue(row, s.Value ?? this.GetString(MessageIDs.NA_Text));
            }
        }

        /// <summary>
        /// Event raised when Start Button is clicked
        /// </summary>
        /// <param name="o">object</param>
        /// <param name="s">event args</param>
        private void TestView_StartTest(object o, System.EventArgs s)
        {
            this.testModel.StartTest();
        }

        /// <summary>
        /// Stops the program
        /// </summary>
        /// <param name="o">Sender</param>
        /// <param name="s">Events Args</param>
        private void TestView_StopTest(object o, System.EventArgs s)
        {
            this.testModel.StopTest();
            // A stop always writes the automatic summary report right after the model stops.
            LogSummaryReport();
        }

        /// <summary>
        /// Report Save Clicked
        /// </summary>
        /// <param name="o">object</param>
        /// <param name="s">event arguments</param>
        private void TestView_SaveClicked(object o, System.EventArgs s)
        {
            string fileText = TestConstants.FileText;

            string stidevHyphen = TestConstants.Hyphen;

            string testdateSpace = TestConstants.space;

            // The serial number gives the serial part of the file name.
            string SNobj = this.testModel.StidevInformationValues.SLNumber.ToString(CultureInfo.InvariantCulture);

            string extensionText = TestConstants.FileExtension;

            uint uiOut;

            string testdate;

            if (uint.TryParse(SNobj, out uiOut))
            {
                // The serial is zero-padded to four digits, for example 7 becomes "0007"; a value
                // that does not parse becomes "0000".
                SNobj = uiOut.ToString("D4");
            }
            else
            {
                SNobj = "0000";
            }

            DateTime today = DateTime.Today;

            // The date part uses the current culture's short date pattern, so its form depends on
            // the machine's locale; its slashes, which a file name cannot hold, become hyphens.
            testdate = today.GetDateTimeFormats('d')[0].Replace("/", stidevHyphen);

            string filePath;

            // The suggested name is built as FileText-Stidev-serial (date).csv; an empty or null
            // path means the dialog was cancelled, and nothing is saved.
            filePath = this.testView.SaveReportPath(fileText + stidevHyphen + this.testModel.StidevInformationValues.Stidev + stidevHyphen + SNobj + testdateSpace + "(" + testdate + ")" + extensionText);

            if (!string.IsNullOrEmpty(filePath))
            {
                StringBuilder myTestRecordBackUp = this.myTestRecord();

                StringBuilder myInstallVerificationBackUp = this.myInstallVerification();

                StringBuilder myHeaderBackUp = this.myHeader();

                this.testView.ReportOnSave(filePath, myHeaderBackUp, myInstallVerificationBackUp, myTestRecordBackUp);
            }
        }

        /// <summary>
        /// Log the data to PRINTER
        /// </summary>
        /// <param name="o">object</param>
        /// <param name="s">event arguments</param>
        private void TestView_PrintClicked(object o, System.EventArgs s)
        {
            StringBuilder myTestRecord = this.myTestRecord();

            StringBuilder myInstallVerification = this.myInstallVerification();
            
            StringBuilder myHeader = this.myHeader();
            // Print uses the same preview call as Print Preview.
            this.testView.PrintPreviewReport(myHeader, myInstallVerification, myTestRecord);
        }

        /// <summary>
        /// PRINT PREVIEW
        /// </summary>
        /// <param name="o">object</param>
        /// <param name="s">event arguments</param>
        private void TestView_PrintPreviewClicked(object o, System.EventArgs s)
        {
            StringBuilder myTestRecord = this.myTestRecord();

            StringBuilder myInstallVerification = this.myInstallVerification();
            
            StringBuilder myHeader = this.myHeader();

            this.testView.PrintPreviewReport(myHeader, myInstallVerification, myTestRecord);
        }

        /// <summary>
        /// Write the Summary Report for save operation
        /// </summary>
        /// <returns>returns file content</returns>
        private string WriteSummaryReport()
        {
            StringBuilder report = new StringBuilder();

            // The header, the test's result and results, and the record of its monitors.
            report.AppendLine(this.myHeader().ToString());
            report.AppendLine(this.myInstallVerification().ToString());
            report.AppendLine(this.myTestRecord().ToString());

            return report.ToString();
        }

        /// <summary>
        /// Writes the Log information when Stop button clicked,Results in automatic creation and saving of
        /// the file to the specified location
        /// </summary>
        private void LogSummaryReport()
        {
            string reportName;

            string fileText = TestConstants.FileText;

            string stidevHyphen = TestConstants.Hyphen;

            string extensionText = TestConstants.FileExtension;

            string testdateSpace = TestConstants.space;

            string SNobj = this.testModel.StidevInformationValues.SLNumber.ToString(CultureInfo.InvariantCulture);

            uint uiOut;

            string testdate;

            if (uint.TryParse(SNobj, out uiOut))
            {
                SNobj = uiOut.ToString("D4");
            }
            else
            {
                SNobj = "0000";
            }

            DateTime today = DateTime.Today;

            // A file name holds no slash: the date's become hyphens.
            testdate = today.GetDateTimeFormats('d')[0].Replace("/", stidevHyphen);

            reportName = fileText + stidevHyphen + this.testModel.StidevInformationValues.Stidev + stidevHyphen + SNobj + testdateSpace + "(" + testdate + ")" + extensionText;

            string destinationPath;

            // TargetPath is relative, so the folder is resolved against the process's current
            // directory. CreateDirectory is called only when the folder is missing.
            if (Directory.Exists(TestConstants.TargetPath))
            {
                destinationPath = TestConstants.TargetPath + "\\" + reportName;
            }
            else
            {
                Directory.CreateDirectory(TestConstants.TargetPath);
                destinationPath = TestConstants.TargetPath + "\\" + reportName;
            }

            StringBuilder myReport = new StringBuilder(this.WriteSummaryReport());
            
            myReport.AppendLine("           Engine hours: " + this.testModel.StidevInformationValues.Hours.ToString());
            
            // The .csv report is written only for a Passed test; the .txt copy below is always
            // written.
            if (this.currentTestStatus == TestStatus.NOxSensorTestPass)
            {
                this.testView.SaveAutoReport(destinationPath, myReport);
            }            
            
            // Replacing the extension gives the same name with .txt, because the name always ends
            // in FileExtension.
            string summaryReportBackup = destinationPath.Replace(".csv", ".txt");
            this.testView.SaveAutoReport(summaryReportBackup, myReport);
        }

        /// <summary>
        /// To export data to csv file in selected location
        /// </summary>
        /// <returns>Summary report</returns>
        private StringBuilder myTestRecord()
        {
            StringBuilder tr = new StringBuilder();

            tr.AppendLine("               " + "TEST RECORD");

            // The monitor parameters, a row each, as the ECM gives them now.
            tr.AppendLine(string.Format("{0,-60}  {1,-20}  {2,-15}", this.GetString(MessageIDs.ParameterText), this.GetString(MessageIDs.ValueText), this.GetString(MessageIDs.UnitText)));

            tr.AppendLine(Environment.NewLine);

            foreach (string parameter in this.testModel.SupportedMonitorParametersList)
            {
                tr.AppendLine(this.ReportLine(parameter));
            }

            return tr;
        }

        /// <summary>
        /// To export data to csv file in selected location
        /// </summary>
        /// <returns>Summary report</returns>
        private StringBuilder myInstallVerification()
        {
            StringBuilder iv = new StringBuilder();

            // The test's status, then its results, a row each.
            iv.AppendLine("               " + this.GetString(MessageIDs.StatusHeader) + ": " + this.StatusText(this.currentTestStatus));

            iv.AppendLine(Environment.NewLine);

            iv.AppendLine("               " + this.stringProvider.GetString("ResultsHeader"));
            iv.AppendLine(string.Format("{0,-60}  {1,-20}  {2,-15}", this.GetString(MessageIDs.ParameterText), this.GetString(MessageIDs.ValueText), this.GetString(MessageIDs.UnitText)));

            foreach (string parameter in this.testModel.SupportedOutputParametersList)
            {
                iv.AppendLine(this.ReportLine(parameter));
            }

            return iv;
        }

        /// <summary>
        /// To export data to csv file in selected location
        /// </summary>
        /// <returns>Header data</returns>
        private StringBuilder myHeader()
        {
            StringBuilder hd = new StringBuilder();

            StidevInformation information = this.testModel.StidevInformationValues;

            DateTime now = DateTime.Now;

            hd.AppendLine("               " + "After Treatment System Out NOx Sensor Test Record");

            hd.AppendLine(Environment.NewLine);

            // When and on which engine the test ran.
            hd.AppendLine(string.Format("{0,-40}  {1}", this.GetString(MessageIDs.Date), now.ToShortDateString()));
            hd.AppendLine(string.Format("{0,-40}  {1}", this.GetString(MessageIDs.Time), now.ToLongTimeString()));
            hd.AppendLine(string.Format("{0,-40}  {1}", this.GetString(MessageIDs.CSSJobId), this.GetString(MessageIDs.NA_Text)));
            hd.AppendLine(string.Format("{0,-40}  {1}", this.stringProvider.GetString("ECMCode"), information.Stidev ?? this.GetString(MessageIDs.NA_Text)));
            hd.AppendLine(string.Format("{0,-40}  {1}", this.stringProvider.GetString("SerialNumber"), information.SLNumber.ToString("D4", CultureInfo.InvariantCulture)));
            hd.AppendLine(string.Format("{0,-40}  {1}", this.stringProvider.GetString("EngineHours"), information.Hours == null ? this.GetString(MessageIDs.NA_Text) : ((double)information.Hours).ToString("F1", CultureInfo.InvariantCulture)));
            hd.AppendLine(string.Format("{0,-40}  {1}", this.stringProvider.GetString("EngineDistance"), this.DisplayValue(TestTokens.TI_Vehicle_Trip_Engine_Distance) + " " + this.testModel.GetParameterDisplayInfo(TestTokens.TI_Vehicle_Trip_Engine_Distance).DisplayUnit));

            return hd;
        }

        /// <summary>
        /// The ECM has ended the test, or it was stopped: its results are shown.
        /// </summary>
        /// <param name="o">Initates The Event</param>
        /// <param name="s">Event Args</param>
        private void TestModel_TestStopped(object o, System.EventArgs s)
        {
            this.ShowResults();
        }

        /// <summary>
        /// The host asks whether the test runs.
        /// </summary>
        private void TestView_TestActiveRequested(object o, FuncArgs s)
        {
            s.RequestStatus = this.testModel != null && this.testModel.CurrentTestState == TestState.Running;
        }

        /// <summary>
        /// The host asks whether the page can be left: not while the test runs.
        /// </summary>
        private void TestView_CanExitRequested(object o, FuncArgs s)
        {
            s.RequestStatus = this.testModel == null || this.testModel.CurrentTestState != TestState.Running;
        }

        /// <summary>
        /// Shows the test's results (its output parameters) as the ECM gives them.
        /// </summary>
        private void ShowResults()
        {
            List<string> outputs = this.testModel.SupportedOutputParametersList;
            this.testView.SetResultsGridRowCount(outputs.Count + 1);
            for (int index = 0; index < outputs.Count; index++)
            {
                ParameterDisplayInfo displayInfo = this.testModel.GetParameterDisplayInfo(outputs[index]);
                this.testView.PopulateResultsGrid(index + 1, displayInfo.DisplayName, this.DisplayValue(outputs[index]), displayInfo.DisplayUnit);
            }
        }

        /// <summary>
        /// A parameter's name, value and unit, as a row of the result summary report.
        /// </summary>
        private string ReportLine(string parameterId)
        {
            ParameterDisplayInfo displayInfo = this.testModel.GetParameterDisplayInfo(parameterId);
            return string.Format("{0,-60}  {1,-20}  {2,-15}", displayInfo.DisplayName, this.DisplayValue(parameterId), displayInfo.DisplayUnit);
        }

        /// <summary>
        /// A parameter's value as the ECM gives it; the N/A text when it cannot be read.
        /// </summary>
        private string DisplayValue(string parameterId)
        {
            return this.testModel.GetDisplayValue(parameterId) ?? this.GetString(MessageIDs.NA_Text);
        }

        /// <summary>
        /// The text of a status the ECM reports, the message of the same name.
        /// </summary>
        private string StatusText(TestStatus status)
        {
            MessageIDs id;
            return Enum.IsDefined(typeof(MessageIDs), status.ToString()) && Enum.TryParse(status.ToString(), out id)
                ? this.GetString(id)
                : this.stringProvider.GetString(status.ToString());
        }

        /// <summary>
        /// The text of a message id.
        /// </summary>
        private string GetString(MessageIDs id)
        {
            return this.stringProvider.GetString(((int)id).ToString(CultureInfo.InvariantCulture));
        }
    }
}
