using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.Helper;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    /// <summary>
    /// The analyzer's logic: runs the regeneration test operation on the ECM and, while the ECM
    /// records the regeneration, follows the monitored parameters and the status it reports each
    /// second; once the ECM reports the recording complete, reads the aftertreatment history
    /// regeneration log and the DOC efficiency log and checks the latest regeneration against the
    /// connected product's limits in the reference database (ARA.dat). A status other than active
    /// or complete ends the test.
    /// </summary>
    [Guid("0B5E2C61-7A43-4F1D-9E28-51A6C3D7F802")]
    [ComVisible(true)]
    [ProgId("Torlalor.AftertreatmentDPFRegenerationAnalyzerModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        /// <summary>
        /// The monitor grid's parameters, in the order of its rows (TestConstants.RowOf_*).
        /// </summary>
        private static readonly string[] MonitorParameters =
        {
            TestTokens.Aftertreatment_Injector_Status, TestTokens.AFT_DPF_Outlet_Temperature, TestTokens.AFT_DPF_Intake_Temperature,
            TestTokens.AFT_DOC_Intake_Temperature, TestTokens.Engine_Operating_State, TestTokens.Engine_Coolant_Temperature
        };

        /// <summary>
        /// Elements of a record in the history regeneration log (the fields of AFTHistoryParameters)
        /// and in the DOC efficiency log (run time, calculation value).
        /// </summary>
        private const int AFTHistoryRecordLength = 8;
        private const int AFTDOCDHistoryRecordLength = 2;

        /// <summary>
        /// Free space under which a disk counts as low (10 MB).
        /// </summary>
        private const long LowDiskSpaceBytes = 10L * 1024 * 1024;

        private readonly List<string> supportedMonitorParameters = new List<string>();
        private IECUDataService dataService;
        private Timer sampler;
        private bool isFileParsed;

        public TestModel()
        {
            this.CurrentTestState = TestState.Initialize;
            this.TestStatus = TestStatus.Inactive;
            this.CompleteAnalysisResultForCSVHeader = new List<Parameter_TestResults>();
        }

        public event EventHandler<StatusMessageDisplayEventArgs> StatusMessageUpdated;
        public event EventHandler<TestResultGeneratedEventArgs> CompleteAnalysisTestResultGenerated;
        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
        public event EventHandler TestStopped;
        public event EventHandler ShowProgressBar;
        public event EventHandler CloseProgressBar;
        public event EventHandler<TestPercentageUpdatedEventArgs> PercentageUpdated;
        public event EventHandler ShowMarqueeProgressBar;
        public event EventHandler<ToggleButtonStateEventArgs> ToggleButtonState;
        public event EventHandler<ResponseCodeDisplayEventArgs> InvalidAppMessageUpdated;

        public TestStatus TestStatus { get; set; }

        public TestState CurrentTestState { get; set; }

        public ILocalizedStringProvider StringProvider { get; set; }

        public List<Parameter_TestResults> CompleteAnalysisResultForCSVHeader { get; set; }

        /// <summary>
        /// The monitor parameters that the ECM's metadata has: the rows of the monitor grid.
        /// </summary>
        public List<string> SupportedMonitorParametersList
        {
            get { return this.supportedMonitorParameters; }
        }

        /// <summary>
        /// The reference database was read for the connected product in the last analysis.
        /// </summary>
        public bool IsFileParsed
        {
            get { return this.isFileParsed; }
        }

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                this.dataService = (IECUDataService)this.GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                IParameterDefinitions definitions = this.ECMServices.MetadataServices.ParameterDefinitions;
                int ecuType = this.EcuType();
                this.supportedMonitorParameters.AddRange(MonitorParameters.Where(parameter => definitions.IsParameterSupported(ecuType, ToId(parameter))));
                this.sampler = new Timer { Interval = 1000 };
                this.sampler.Tick += delegate { this.Sample(); };
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        protected override void UnLoad()
        {
            if (this.sampler != null)
            {
                this.sampler.Dispose();
                this.sampler = null;
            }

            base.UnLoad();
        }

        /// <summary>
        /// Starts the test: an ECM that does not enable it runs an application the test is not for
        /// (InvalidAppState); a status that cannot be read, or a condition the ECM reports, refuses
        /// the start (Precondition); else the test operation is run with the start argument and the
        /// ECM followed each second. A test that runs already starts nothing; an operation the ECM
        /// does not take is reported (OperationFailed).
        /// </summary>
        public TestState StartTest()
        {
            if (this.CurrentTestState == TestState.Running)
            {
                return this.CurrentTestState;
            }

            int enable;
            if (!this.TryReadValue(TestTokens.TestEnable, out enable) || enable != 1)
            {
                this.CurrentTestState = TestState.InvalidAppState;
                this.InvalidAppMessageUpdated?.Invoke(this, new ResponseCodeDisplayEventArgs(((int)MessageIDs.InvalidAppState).ToString(CultureInfo.InvariantCulture)));
                return this.CurrentTestState;
            }

            TestStatus status = this.CheckTestStatus();
            if (status == TestStatus.Unknown || !IsStartable(status))
            {
                this.CurrentTestState = TestState.Precondition;
                return this.CurrentTestState;
            }

            if (!this.RunOperation(OperationInputArgument.Start))
            {
                this.CurrentTestState = TestState.OperationFailed;
                this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StartOperationFailed));
                return this.CurrentTestState;
            }

            this.isFileParsed = false;
            this.CompleteAnalysisResultForCSVHeader = new List<Parameter_TestResults>();
            this.ToggleButtonState?.Invoke(this, new ToggleButtonStateEventArgs(true));
            this.CurrentTestState = TestState.Running;
            this.ShowMarqueeProgressBar?.Invoke(this, EventArgs.Empty);
            this.sampler.Start();
            this.Sample();
            return this.CurrentTestState;
        }

        /// <summary>
        /// Stops the running test on the ECM (the operation with the stop argument); a stop the
        /// ECM does not take is reported and leaves the test running.
        /// </summary>
        public TestState StopTest()
        {
            if (this.CurrentTestState != TestState.Running)
            {
                return this.CurrentTestState;
            }

            if (!this.RunOperation(OperationInputArgument.Stop))
            {
                this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.StopOperationFailed));
                return this.CurrentTestState;
            }

            this.EndTest(TestStatus.TestStop);
            return this.CurrentTestState;
        }

        /// <summary>
        /// The parameter's display name and unit, from the metadata.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IMetadataServices metadata = this.ECMServices.MetadataServices;
            int ecuType = this.EcuType();
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
            return new ParameterDisplayInfo(
                metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType),
                definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
        }

        /// <summary>
        /// The token's value as the ECM gives it for display; null when it cannot be read (the
        /// failure is reported).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(tokenId));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter.DisplayValue;
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.FailedToReadParameterData));
            return null;
        }

        /// <summary>
        /// Reads the status the ECM reports, keeps it and reports it; one that cannot be read is
        /// reported as such and gives Unknown.
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            int value;
            if (!this.TryReadValue(TestTokens.TestStatus, out value))
            {
                this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.FailedToReadTestStatusEnum));
                return TestStatus.Unknown;
            }

            this.TestStatus = (TestStatus)value;
            this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(this.TestStatus));
            return this.TestStatus;
        }

        /// <summary>
        /// True when the disk the application data lives on has less than 10 MB free.
        /// </summary>
        public bool CheckForLowDiskSpace()
        {
            string root = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            return !string.IsNullOrEmpty(root) && new DriveInfo(root).AvailableFreeSpace < LowDiskSpaceBytes;
        }

        public bool IsSimulatorConnection()
        {
            return this.ECMServices.Connections.Get(this.ConnectionId).ConnectionType == ConnectionType.Simulator;
        }

        /// <summary>
        /// The ECM's aftertreatment history regeneration log, a record a regeneration in the order
        /// of AFTHistoryParameters' fields; empty when it cannot be read (reported).
        /// </summary>
        public List<AFTHistoryParameters> InternalReadAFTHistoryLogArray()
        {
            List<double> elements = this.ReadLog(TestTokens.AFTHistoryLogToken);
            List<AFTHistoryParameters> records = new List<AFTHistoryParameters>();
            for (int index = 0; index + AFTHistoryRecordLength <= elements.Count; index += AFTHistoryRecordLength)
            {
                records.Add(new AFTHistoryParameters
                {
                    ECMRunTime = elements[index],
                    StartDocInletTemp = elements[index + 1],
                    MaxDPFOutTempDuring = elements[index + 2],
                    MaxDocOutTemp = elements[index + 3],
                    ECMRealTime = elements[index + 4],
                    StartSootFill = elements[index + 5],
                    EndSootFill = elements[index + 6],
                    MaxDPFDelta = elements[index + 7]
                });
            }

            return records;
        }

        /// <summary>
        /// The ECM's DOC efficiency log, a record a calculation (run time, value); empty when it
        /// cannot be read (reported).
        /// </summary>
        public ICollection<AFTDOCDHistoryParameters> InternalReadAFTDOCDHistoryLogArray()
        {
            List<double> elements = this.ReadLog(TestTokens.AFTDOCDHistoryLogToken);
            List<AFTDOCDHistoryParameters> records = new List<AFTDOCDHistoryParameters>();
            for (int index = 0; index + AFTDOCDHistoryRecordLength <= elements.Count; index += AFTDOCDHistoryRecordLength)
            {
                records.Add(new AFTDOCDHistoryParameters(elements[index], elements[index + 1]));
            }

            return records;
        }

        /// <summary>
        /// Prints the grid's cells, a line a row; no printer is reported on the status.
        /// </summary>
        public void PrintGrid(C1FlexGrid _testResultsGrid)
        {
            try
            {
                using (PrintDocument document = new PrintDocument())
                {
                    document.PrintPage += (sender, e) =>
                    {
                        using (Font font = new Font(FontFamily.GenericSansSerif, TestConstants.DefaultPrintFontSize))
                        {
                            float y = e.MarginBounds.Top;
                            for (int row = 0; row < _testResultsGrid.Rows.Count; row++)
                            {
                                IEnumerable<string> cells = Enumerable.Range(0, _testResultsGrid.Cols.Count)
                                    .Where(col => _testResultsGrid.Cols[col].Visible)
                                    .Select(col => Convert.ToString(_testResultsGrid[row, col], CultureInfo.CurrentCulture));
                                e.Graphics.DrawString(string.Join(TestConstants.TabSpace, cells), font, Brushes.Black, e.MarginBounds.Left, y);
                                y += font.GetHeight(e.Graphics);
                            }
                        }
                    };
                    document.Print();
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                this.StatusMessageUpdated?.Invoke(this, new StatusMessageDisplayEventArgs(MessageIDs.PrinterNotAvailableMessage));
            }
        }

        /// <summary>
        /// A status a test can start from: inactive, or the last test's end.
        /// </summary>
        private static bool IsStartable(TestStatus status)
        {
            return status == TestStatus.Inactive || status == TestStatus.TISComplete || status >= TestStatus.DataLoggingComplete;
        }

        /// <summary>
        /// Each second while the test runs: the monitors and the status; the recording complete is
        /// analyzed, any other status than active ends the test.
        /// </summary>
        private void Sample()
        {
            if (this.CurrentTestState != TestState.Running)
            {
                return;
            }

            foreach (string parameter in this.supportedMonitorParameters)
            {
                string value = this.GetDisplayValue(parameter);
                if (value == null)
                {
                    this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.ReadOperationFailed));
                    this.EndTest(TestStatus.Unknown);
                    return;
                }

                this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(parameter, value));
            }

            TestStatus status = this.CheckTestStatus();
            if (status == TestStatus.TISComplete)
            {
                this.Analyze();
            }
            else if (status != TestStatus.Active)
            {
                this.EndTest(status);
            }
        }

        /// <summary>
        /// Reads the logs the ECM recorded and checks the latest regeneration against the connected
        /// product's limits, a result a check; then the test is stopped on the ECM.
        /// </summary>
        private void Analyze()
        {
            this.sampler.Stop();
            this.UpdateStatus(TestStatus.DataLoggingComplete);
            List<AFTHistoryParameters> regenerations = this.InternalReadAFTHistoryLogArray();
            List<AFTDOCDHistoryParameters> docEfficiencies = this.InternalReadAFTDOCDHistoryLogArray().ToList();
            this.UpdateStatus(TestStatus.AnalyzingARA);
            this.ShowProgressBar?.Invoke(this, EventArgs.Empty);

            ARADatabaseProvider product = this.ReadProduct();
            if (product != null)
            {
                AFTHistoryParameters? latest = regenerations.Count == 0 ? (AFTHistoryParameters?)null : regenerations.OrderBy(record => record.ECMRunTime).Last();
                double? interval = regenerations.Count < 2 ? (double?)null : ((latest.Value.ECMRunTime - regenerations.OrderBy(record => record.ECMRunTime).Reverse().ElementAt(1).ECMRunTime) / 3600);
                double? docEfficiency = docEfficiencies.Count == 0 ? (double?)null : docEfficiencies.OrderBy(record => record.ECMRunTime).Last().AFTDocdCalValue;
                var checks = new List<Parameter_TestResults>
                {
                    this.Check(TestTokens.StartDocInletTemp, latest?.StartDocInletTemp, product.GetStart_doc_inlet_temperatureInformation()?.LowerSpec, null),
                    this.Check(TestTokens.MaxDPFOutTempDuring, latest?.MaxDPFOutTempDuring, null, product.GetMaximum_dpf_out_temperature_duringInformation()?.UpperSpec),
                    this.Check(TestTokens.MaxDPFDeltaDuring, latest?.MaxDPFDelta, product.GetDeltaPressureSpecInformation()?.LowerSpec, product.GetDeltaPressureSpecInformation()?.UpperSpec),
                    this.Check(TestTokens.AFTHistoryLogToken, interval, product.GetAftertreatment_History_Regeneration_LogInformation()?.LowerSpec, null),
                    this.Check(TestTokens.AFTDOCDCalculationValue, docEfficiency, product.GetDOC_efficiency()?.LowerSpec, null)
                };
                this.isFileParsed = true;
                for (int index = 0; index < checks.Count; index++)
                {
                    this.CompleteAnalysisResultForCSVHeader.Add(checks[index]);
                    this.CompleteAnalysisTestResultGenerated?.Invoke(this, new TestResultGeneratedEventArgs(checks[index]));
                    this.PercentageUpdated?.Invoke(this, new TestPercentageUpdatedEventArgs((index + 1) * 100 / checks.Count));
                }

                this.ToggleButtonState?.Invoke(this, new ToggleButtonStateEventArgs(false));
            }

            if (!this.RunOperation(OperationInputArgument.Stop))
            {
                this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.StopOperationFailed));
            }

            this.EndTest(product == null ? TestStatus.Unknown : TestStatus.TestCompleted);
        }

        /// <summary>
        /// The connected product's limits: the product the ECM reports, else the database's
        /// "unknown" product; null (reported) when the database or the product cannot be read.
        /// </summary>
        private ARADatabaseProvider ReadProduct()
        {
            int productId;
            if (!this.TryReadValue(TestTokens.Product_ID.ToString(CultureInfo.InvariantCulture), out productId))
            {
                this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.FailedToReadParameterData));
                return null;
            }

            try
            {
                return new ARADatabaseProvider(DatabasePath(), productId.ToString(CultureInfo.InvariantCulture));
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                this.StatusMessageUpdated?.Invoke(this, new StatusMessageDisplayEventArgs(MessageIDs.TestAbort));
                return null;
            }
        }

        /// <summary>
        /// The reference database in the common application data folder (FolderPath), else the
        /// one beside the library.
        /// </summary>
        private static string DatabasePath()
        {
            string installed = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                TestConstants.FolderPath.Replace('\\', Path.DirectorySeparatorChar), TestConstants.DatabaseName);
            return File.Exists(installed) ? installed : Path.Combine(Path.GetDirectoryName(typeof(TestModel).Assembly.Location), TestConstants.DatabaseName);
        }

        /// <summary>
        /// A value against its limits: Pass within them, Fail outside, NotAvailable when the ECM's
        /// log holds no value or the product no limit. The message gives the value and the limits.
        /// </summary>
        private Parameter_TestResults Check(int parameterId, double? value, double? lower, double? upper)
        {
            TestResults result = value == null || (lower == null && upper == null) ? TestResults.NotAvailable
                : (lower == null || value >= lower) && (upper == null || value <= upper) ? TestResults.Pass : TestResults.Fail;
            string limits = string.Join(" ", new[] { lower == null ? null : ">= " + Format(lower), upper == null ? null : "<= " + Format(upper) }.Where(limit => limit != null));
            return new Parameter_TestResults
            {
                ParameterId = parameterId,
                ParameterName = this.GetParameterDisplayInfo(parameterId.ToString(CultureInfo.InvariantCulture)).DisplayName,
                parameterResult = result,
                message = value == null ? limits : Format(value) + " (" + limits + ")",
                isDisplayOnGrid = true
            };
        }

        private static string Format(double? value)
        {
            return value.Value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        private void EndTest(TestStatus status)
        {
            this.sampler.Stop();
            this.CurrentTestState = TestState.Stopped;
            this.UpdateStatus(status);
            this.CloseProgressBar?.Invoke(this, EventArgs.Empty);
            this.TestStopped?.Invoke(this, EventArgs.Empty);
        }

        private void UpdateStatus(TestStatus status)
        {
            this.TestStatus = status;
            this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status));
        }

        /// <summary>
        /// A log's elements, in order, read through the kernel's reader; empty when the log cannot
        /// be read (reported).
        /// </summary>
        private List<double> ReadLog(int arrayId)
        {
            try
            {
                IConnection connection = this.ECMServices.Connections.Get(this.ConnectionId);
                IReader reader = ((ICommunicationServices)this.ECMServices.CommunicationServices).Connector.GetReader(this.ConnectionId);
                IParameterValue log = reader.GetArrayValue(arrayId, connection.Systems[0].GetECU(this.ModuleId).SourceAddress, ParameterFactory.GetProtocol(connection));
                if (log.ReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return log.ValueAsCollection().Select(element => element.ValueAs<double>()).ToList();
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.FailedToReadParameterData));
            return new List<double>();
        }

        private int EcuType()
        {
            return this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType;
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private bool TryReadValue(string token, out int value)
        {
            value = 0;
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(token));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    value = Convert.ToInt32(Convert.ToDouble(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
                    return true;
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            return false;
        }

        /// <summary>
        /// Runs the test operation with its test state argument; true when the ECM accepted it.
        /// </summary>
        private bool RunOperation(OperationInputArgument argument)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                IGroup outParams;
                return this.dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams) == TestConstants.OperationSuccess;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }
    }
}
