using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.CSSHelperComponent;
using Torlalor.JALNOTEC.AirHandlingPerformanceTest;

namespace Torlalor.INSITE.AirHandlingPerformanceTest
{
    //Name:TestPresenter
    //@Purpose:To hold data for the TestPresenter View attributes and methods.
    public class TestPresenter : ITestPresenter
    {
        private ITestView m_Main;
        private ITestModel m_ITestModel;
        private ILocalizedStringProvider m_stringProvider;
        private object lockTestStatusInfo = new object();
        private IEventPublisher m_ePublisher;
        private IErrorDisplay m_ErrorDisplay;
        private Dictionary<string, int> m_dicParamNameId;

        // Temporary Flag to disable APT Test as it has flash tool issue with new ECM's.
        private bool m_APTEnable;

        /// <summary>
        /// This method is used to specify whether pop-up message box is displayed or not.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if pop-up message box displayed; else <c>false</c>.
        /// </value>
        public bool IsPopUpMsgBoxDisplayed { get; set; }

        #region ITestPresenterMethods

        /// <summary>
        /// Name: TestPresenter
        /// </summary>
        public TestPresenter()
        {
            m_APTEnable = true;
            m_ErrorDisplay = ErrorDisplayFactory.NewErrorDisplay(ApplicationInfo.Instance.AppKernel);
        }

        /// <summary>
        /// Name: TestPresenter
        /// </summary>
        public TestPresenter(ITestView testView)
        {
            m_Main = testView;
            m_APTEnable = true;
        }
        
        /// <summary>
        /// Name : EvaluateEnabledStatus
        /// </summary>
        private bool EvaluateEnabledStatus()
        {
            if (true && CSSUtils.IsCSSComponentInitialized())
            {
                return CSSUtils.IsComponentEnabled(CSSUtils.CSS_COMPONENT_ID_AIR_HANDLING_TEST, (int)ApplicationInfo.Instance.CurrentTarget.Interface);
            }
            return false;
        }
        
        /// <summary>
        /// Name : SetModel
        /// </summary>
        public void SetModel(ITestModel testModel)
        {
            this.m_ITestModel = testModel;

            m_Main.SubscribeSetModelEventHandler += this.OnSubscribeSetModelEvent;
            m_Main.SubscribeInitEventHandler += this.OnSubscribeInitEvent;
            m_Main.SubscribeLoadEventHandler += this.OnSubscribeLoadEvent;
            m_Main.SubscribeShutDownEventHandler += this.OnSubscribeShutDownEvent;
            m_Main.SubscribeHideEventHandler += this.OnSubscribeHideEvent;
        }

        /// <summary>
        /// Name : LoadUIPage
        /// </summary>
        public void LoadUIPage()
        {
            //To load the UI page like labels, objects...etc.
            m_stringProvider = (ILocalizedStringProvider)ApplicationInfo.Instance.AppKernel.GetService(typeof(ILocalizedStringProvider));

            //Parameters
            int engineSpeedParameterId = 1;
            int exhaustGasPressureParameterId = 2;
            int variableGeometryTurboActuatorPositionParameterId = 3;
            int percentEGRValvePositionMeasuredId = 4;
            int intakeAirThrottlePositionId = 5;
            int parameterId6 = 6;
            int parameterId7 = 7;
            int parameterId8 = 8;
            int parameterId9 = 9;
            int parameterId10 = 10;
            int parameterId11 = 11;
            int parameterId12 = 12;
            int parameterId13 = 13;
            int parameterId14 = 14;
            int parameterId15 = 15;
            int parameterId16 = 16;
            int parameterId17 = 17;

            //Name Column Width
            int NameColumnWidth = 230;
            
            //Value Column Width
            int ValueColumnWidth = 225;
            
            //Units Column Width
            int UnitsColumnWidth = 200;
            
            //Sets properties from resource file to Title bar ..etc.
            m_Main.Text = m_ITestModel.TestName;


            //Grid Parameter Details
            m_Main.flxTestParameters.Rows.Count = ApplicationConstants.ShowParamsCount;
            m_Main.flxTestParameters.Cols.Count = ApplicationConstants.ColumnsCount;
            m_Main.flxTestParameters.Cols[ApplicationConstants.ValueColumnIndex].DataType = typeof(string);
            m_Main.flxTestParameters.DoubleClick += flxDoubleClick;
            m_Main.flxTestParameters.EditOptions = C1.Win.C1FlexGrid.EditFlags.AutoSearch;
            m_Main.flxTestParameters.AutoGenerateColumns = false;

            m_Main.flxTestParameters.Cols[ApplicationConstants.NameColumnIndex].Width = NameColumnWidth;
            m_Main.flxTestParameters.Cols[ApplicationConstants.ValueColumnIndex].Width = ValueColumnWidth;
            m_Main.flxTestParameters.Cols[ApplicationConstants.UnitsColumnIndex].Width = UnitsColumnWidth;
            m_Main.flxTestParameters.Cols[ApplicationConstants.NameColumnIndex].AllowEditing = false;
            m_Main.flxTestParameters.Cols[ApplicationConstants.ValueColumnIndex].AllowEditing = false;
            m_Main.flxTestParameters.Cols[ApplicationConstants.UnitsColumnIndex].AllowEditing = false;



            m_dicParamNameId = new Dictionary<string, int>();
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.EngineSpeed), engineSpeedParameterId);
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.ExhaustGasPressure), exhaustGasPressureParameterId);
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.VGTActuatorPosition), variableGeometryTurboActuatorPositionParameterId);
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.SetEGRValvePosition), percentEGRValvePositionMeasuredId);
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.IntakeAirThrottle), intakeAirThrottlePositionId);
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.flxSensorParameter6), parameterId6);
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.flxSensorParameter7), parameterId7);
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.flxSensorParameter8), parameterId8);
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.flxSensorParameter9), parameterId9);
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.flxSensorParameter10), parameterId10);
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.flxSensorParameter11), parameterId11);
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.flxSensorParameter12), parameterId12);
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.flxSensorParameter13), parameterId13);
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.flxSensorParameter14), parameterId14);
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.flxSensorParameter15), parameterId15);
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.flxSensorParameter16), parameterId16);
            m_dicParamNameId.Add(m_stringProvider.GetString(StringLiterals.flxSensorParameter17), parameterId17);
        }

        /// <summary>
        /// Used to view parameter descriptions.
        /// </summary>
        /// <param name="sender">sender refers to the selected row.</param>
        /// <param name="e">e refers no arguments.</param>
        private void flxDoubleClick(object sender, EventArgs e)
        {
            if (m_stringProvider == null)
            {
                throw new Exception(this.GetType().Name + ".flxDoubleClick() Could not get a IStringProvider Instance.");
            }

            string message = null;
            if (m_Main.flxTestParameters.RowSel == TestConstants.RowOfEngineSpeed)
            {
                message = EngineSpeedParameterInfo.Instance(this).Description;
            }
            else if (m_Main.flxTestParameters.RowSel == TestConstants.RowOfExhaustGasPressure)
            {
                message = ExhGasPressureParameterInfo.Instance(this).Description;
            }
            else if (m_Main.flxTestParameters.RowSel == TestConstants.RowOfVariableGeometryTurboActuatorPosition)
            {
                message = VGTActuatorSysVoltParameterInfo.Instance(this).Description;
            }
            else if (m_Main.flxTestParameters.RowSel == TestConstants.RowOfEGRValvePositionMeasured_PercentOpen)
            {
                message = EGRValvePositionInfo.Instance(this).Description;
            }
            else if (m_Main.flxTestParameters.RowSel == TestConstants.RowOfIntakeAirThrottlePosition)
            {
                message = IntakeAirThrottlePositionInfo.Instance(this).Description;
            }
            else if (m_Main.flxTestParameters.RowSel == TestConstants.LogElementIndexOrder6)
            {
                message = m_stringProvider.GetString(StringLiterals.FauiltValueisNotActive);
            }
            else if (m_Main.flxTestParameters.RowSel == TestConstants.LogElementIndexOrder7)
            {
                message = m_stringProvider.GetString(StringLiterals.FauiltValueisNotActive);
            }
            else if (m_Main.flxTestParameters.RowSel == TestConstants.LogElementIndexOrder8)
            {
                message = m_stringProvider.GetString(StringLiterals.FauiltValueisNotActive);
            }
            else if (m_Main.flxTestParameters.RowSel == TestConstants.LogElementIndexOrder9)
            {
                message = m_stringProvider.GetString(StringLiterals.FauiltValueisNotActive);
            }
            else if (m_Main.flxTestParameters.RowSel == TestConstants.LogElementIndexOrder10)
            {
                message = m_stringProvider.GetString(StringLiterals.FauiltValueisNotActive);
            }
            else if (m_Main.flxTestParameters.RowSel == TestConstants.LogElementIndexOrder11)
            {
                message = m_stringProvider.GetString(StringLiterals.FauiltValueisNotActive);
            }
            else if (m_Main.flxTestParameters.RowSel == TestConstants.LogElementIndexOrder12)
            {
                message = m_stringProvider.GetString(StringLiterals.FauiltValueisNotActive);
            }
            else if (m_Main.flxTestParameters.RowSel == TestConstants.LogElementIndexOrder13)
            {
                message = m_stringProvider.GetString(StringLiterals.FauiltValueisNotActive);
            }
            else if (m_Main.flxTestParameters.RowSel == TestConstants.LogElementIndexOrder14)
            {
                message = m_stringProvider.GetString(StringLiterals.FauiltValueisNotActive);
            }
            else if (m_Main.flxTestParameters.RowSel == TestConstants.LogElementIndexOrder15)
            {
                message = m_stringProvider.GetString(StringLiterals.FauiltValueisNotActive);
            }
            else if (m_Main.flxTestParameters.RowSel == TestConstants.LogElementIndexOrder16)
            {
                message = m_stringProvider.GetString(StringLiterals.FauiltValueisNotActive);
            }
            else if (m_Main.flxTestParameters.RowSel == TestConstants.LogElementIndexOrder17)
            {
                message = m_stringProvider.GetString(StringLiterals.FauiltValueisNotActive);
            }

            if (String.IsNullOrEmpty(message) == false)
            {
                message = message.Replace("<BR>", Environment.NewLine);
                CustomMessageBox.Show(m_Main.ResourceManager.MainWindow, MessageBoxIcon.Information, message, null, m_Main.ResourceManager.HelpLabel, HelpTopics.HTML.DescriptionHelp_HTML, null);
            }
        }

        /// <summary>
        /// Name : Init
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            if (kernel == null)
                throw new ArgumentNullException("No kernel supplied for initialization");

            if (ApplicationInfo.CreateInstance((IKernel)kernel) == false)
            {
                System.Diagnostics.Debug.WriteLine("Failed to Create Application Info Instance");
                return;
            }

            if (regKeyPath == null)
                throw new ArgumentNullException("No key path supplied for initialization");

            if (errorDisplayValue == null)
                throw new ArgumentNullException("No error handler supplied for initialization");

            if (errorDisplayValue is IErrorDisplay == false)
                throw new TypeInitializationException("errorHandler", new Exception("ErrorHandler is not of type IErrorDisplay"));

            this.m_ErrorDisplay = (IErrorDisplay)errorDisplayValue;
            m_ePublisher = EventPublisherFactory.NewEventPublisher(ApplicationInfo.Instance.AppKernel);
            
            m_Main.Visible = EvaluateEnabledStatus();
            LoadUIPage();
            // The init handler takes no init values.
            OnSubscribeInitEvent(new object(), EventArgs.Empty);
        }

        
        
        /// <summary>
        /// Name: StartTest
        /// It starts the given test.
        /// </summary>
        /// <returns></returns>
        public void StartTest()
        {
            m_Main.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            m_Main.btnStop.Enabled = false;
            
            if (m_ITestModel.OpenConnectionAndStartTest() == true)
            {
                m_Main.btnStart.Enabled = false;
                m_Main.btnStop.Enabled = true;
            }
            else
            {
                m_Main.btnStart.Enabled = true;
            }
            m_Main.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Name: StopTest
        /// It stops test.
        /// </summary>
        /// <returns></returns>
        public void StopTest()
        {
            m_Main.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // A stop the ECM does not take leaves the test running.
            if (m_ITestModel.StopTest() == TestState.Running)
            {
                m_Main.Cursor = System.Windows.Forms.Cursors.Default;
                return;
            }
            m_Main.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Name: Unload
        /// </summary>
        public void Unload()
        {
            m_Main.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            //To empty the resources used by the given test. 
            if (m_ITestModel != null)
            {
                m_ITestModel.ErrorOccurred -= OnErrorOccurredEventHandler;
                m_ITestModel.ErrorOccurredInOperation -= OnRunOperationEventHandler;
                m_ITestModel.TestStatusUpdated -= OnTestStatusUpdatedEventHandler;
                m_ITestModel.MonitorUpdated -= OnMonitorUpdatedEventHandler;
                m_ITestModel.Unload();
            }
            m_Main.Cursor = System.Windows.Forms.Cursors.Default;
        }
        

        #endregion ITestPresenterMethods

        #region TestPresenters_Event_Definitions
        /// <summary>
        /// Description:In order to visualize the hardware connectivity error.
        /// </summary>
        private void OnErrorOccurredEventHandler(object sender, ErrorOccurredEventArgs error)
        {
            m_Main.Cursor = System.Windows.Forms.Cursors.Default;
            m_Main.Invoke(m_ErrorDisplay.ErrorDelegate, this.m_ITestModel.TestError);
        }

        /// <summary>
        /// Name:OnRunOperationEventHandler
        /// This method is an event handler for the OperationRun Event.
        /// </summary>
        private void OnRunOperationEventHandler(object sender, RunOperationEventArgs operation)
        {
            m_Main.Cursor = System.Windows.Forms.Cursors.Default;
            m_Main.Invoke(m_ErrorDisplay.ErrorDelegate, operation.Error);
        }

        /// <summary>
        /// Name:OnTestStatusUpdatedEventHandler
        /// Description: shows the status the ECM reports; while it asks for the engine to be started the
        /// warning pop-up is open. When the test has ended, Start is offered again; a complete test
        /// shows its repair decision, an aborted one its abort reason (also in a pop-up), and both
        /// export the logs and the ECM's faults.
        /// </summary>
        private void OnTestStatusUpdatedEventHandler(object sender, TestStatusUpdatedEventArgs operation)
        {
            if (m_Main.flxTestParameters == null)
            {
                return;
            }

            m_Main.Cursor = System.Windows.Forms.Cursors.Default;
            if (operation.Status == TestStatus.StartEngine && !IsPopUpMsgBoxDisplayed)
            {
                m_Main.DisplayPopUPMsgBox(GetText(MessageIDs.PopUPWarningBoxTitle), GetText(MessageIDs.PopUPWarningBoxText));
                IsPopUpMsgBoxDisplayed = true;
            }
            else if (operation.Status != TestStatus.StartEngine && IsPopUpMsgBoxDisplayed)
            {
                m_Main.ClosePopUpDialog();
                IsPopUpMsgBoxDisplayed = false;
            }

            string status = GetText(operation.Status.ToString());
            if (m_ITestModel.CurrentTestState == TestState.Stopped)
            {
                m_Main.btnStart.Enabled = true;
                m_Main.btnStop.Enabled = false;
                if (operation.Status == TestStatus.Complete)
                {
                    status += Environment.NewLine + GetText(m_ITestModel.ReadRepairDecisionResults().ToString());
                    ExportLogs();
                }
                else if (operation.Status == TestStatus.Abort)
                {
                    string reason = GetAbortReasonText(m_ITestModel.ReadAbortReasonResults());
                    status += Environment.NewLine + reason;
                    m_Main.DisplayAbortResonPopup(GetText(MessageIDs.Abort), reason, GetText(MessageIDs.BtnOK_Text));
                    ExportLogs();
                }
            }

            m_Main.UpdateStatusArea(status);
        }

        /// <summary>
        /// Name:OnMonitorUpdatedEventHandler
        /// Description:This method is a event handler for monitor updated event.
        /// </summary>
        private void OnMonitorUpdatedEventHandler(object sender, MonitorUpdatedEventArgs operation)
        {
            if (m_Main.flxTestParameters == null)
            {
                return;
            }

            int row = m_ITestModel.SupportedMonitorParametersList.IndexOf(operation.ParameterId) + TestConstants.LogElementIndexOrder1;
            if (row >= TestConstants.LogElementIndexOrder1)
            {
                m_Main.UpdateMonitorGridParameterValue(row, operation.Value);
            }
        }

        /// <summary>
        /// Name : OnSubscribeInitEvent
        /// </summary>
        private void OnSubscribeInitEvent(object sender, EventArgs e)
        {
            m_ITestModel.Load();
            m_ITestModel.SetMonitorParameters();
        }
        
        /// <summary>
        /// Name : OnSubscribeLoadEvent
        /// Description : fills the page: texts, the parameter grid read from the ECM and the status
        /// it reports; an application the test is not for is said so and cannot be started.
        /// </summary>
        private void OnSubscribeLoadEvent(object sender, EventArgs e)
        {
            m_Main.SetTitle(GetText(MessageIDs.Title));
            m_Main.SetSubtitle(GetText(MessageIDs.Subtitle));
            m_Main.InitializeUI(GetText(MessageIDs.StatusHeader), GetText(MessageIDs.MonitorsHeader));
            m_Main.UpdateGridHeader(GetText(MessageIDs.ParameterName), GetText(MessageIDs.Value), GetText(MessageIDs.Unit));
            List<string> parameters = m_ITestModel.SupportedMonitorParametersList;
            foreach (KeyValuePair<string, int> row in m_dicParamNameId)
            {
                string parameterId = parameters[row.Value - TestConstants.LogElementIndexOrder1];
                if (m_ITestModel.IsReadBlocked(int.Parse(parameterId, CultureInfo.InvariantCulture)))
                {
                    m_Main.PopulateMonitorGrid(row.Value, row.Key, string.Empty);
                    m_Main.UpdateMonitorGridParameterValue(row.Value, GetText(MessageIDs.NotAvailable));
                    continue;
                }

                m_Main.PopulateMonitorGrid(row.Value, row.Key, m_ITestModel.GetParameterDisplayInfo(parameterId).DisplayUnit);
                m_Main.UpdateMonitorGridParameterValue(row.Value, m_ITestModel.GetDisplayValue(parameterId));
            }

            m_Main.btnStop.Enabled = false;
            if (m_ITestModel.CurrentTestState == TestState.InvalidAppState)
            {
                m_Main.btnStart.Enabled = false;
                m_Main.UpdateStatusArea(GetText(MessageIDs.WarningInvalidApplication));
                return;
            }

            m_ITestModel.CheckTestStatus();
        }

        /// <summary>
        /// Name : OnSubscribeShutDownEvent
        /// Description : This event invokes when closing the tab page or closing the INSITE tool.
        /// </summary>
        private void OnSubscribeShutDownEvent(object sender, EventArgs e)
        {
            this.Unload();
        }

        /// <summary>
        /// Name : OnSubscribeHideEvent
        /// Description : This event invokes when navigating to other tab pages.
        /// </summary>
        private void OnSubscribeHideEvent(object sender, EventArgs e)
        {
            this.Unload();
        }

        /// <summary>
        /// Event delegate method that gets triggered when the test model object is set.
        /// </summary>
        private void OnSubscribeSetModelEvent(object sender, SetModelArgs setModelArgs)
        {
            setModelArgs.TestSetModel.ErrorOccurred += this.OnErrorOccurredEventHandler;
            setModelArgs.TestSetModel.ErrorOccurredInOperation += this.OnRunOperationEventHandler;
            setModelArgs.TestSetModel.TestStatusUpdated += this.OnTestStatusUpdatedEventHandler;
            setModelArgs.TestSetModel.MonitorUpdated += this.OnMonitorUpdatedEventHandler;
        }

        #endregion TestPresenters_Event_Definitions

        /// <summary>
        /// The text of a message, by its number.
        /// </summary>
        private string GetText(MessageIDs id)
        {
            return m_stringProvider.GetString(((int)id).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The text of a status, repair decision or abort reason: their numbers are not those of the
        /// messages, so the message of the same name is taken; one with no message is not available.
        /// </summary>
        private string GetText(string name)
        {
            MessageIDs id;
            return GetText(Enum.TryParse(name, out id) ? id : MessageIDs.NotAvailable);
        }

        /// <summary>
        /// The text of an abort reason: two of them share their names with repair decisions, so their
        /// messages are named with the AbortReason prefix.
        /// </summary>
        private string GetAbortReasonText(AbortReasonStatus reason)
        {
            MessageIDs id;
            return Enum.TryParse("AbortReason" + reason, out id) ? GetText(id) : GetText(reason.ToString());
        }

        /// <summary>
        /// Writes the export file the model names: the test, tool version, date and time, the
        /// parameter grid, the four check logs and the ECM's faults.
        /// </summary>
        private void ExportLogs()
        {
            StringBuilder builder = CreateStringBuilderInstance();
            builder.AppendLine(GetText(MessageIDs.ToolTitle) + TestConstants.Comma + GetText(MessageIDs.Title));
            builder.AppendLine(GetText(MessageIDs.ToolVersion) + TestConstants.Comma + m_ITestModel.GetCurrentToolVersion());
            builder.AppendLine(GetText(MessageIDs.CSSJobID) + TestConstants.Comma + GetText(MessageIDs.NA_Text));
            builder.AppendLine(GetText(MessageIDs.Date) + TestConstants.Comma + DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            builder.AppendLine(GetText(MessageIDs.Time) + TestConstants.Comma + DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
            builder.AppendLine(string.Join(TestConstants.Comma, m_dicParamNameId.Keys));
            builder.Append(GetGridSetpointsString()).AppendLine();
            AppendLog(builder, MessageIDs.APTRationalityCheckLog, m_ITestModel.GetAPTRationalityCheckLogData());
            AppendLog(builder, MessageIDs.APTBoostSystemCheckLog, m_ITestModel.GetAPTBoostSystemCheckLogData());
            AppendLog(builder, MessageIDs.APTEGRSystemCheckLog, m_ITestModel.GetAPTEGRSystemCheckLogData());
            AppendLog(builder, MessageIDs.APTExhaustSystemCheckLog, m_ITestModel.GetAPTExhaustSystemCheckLogData());
            builder.AppendLine(GetText(MessageIDs.FaultCode) + TestConstants.Comma + GetText(MessageIDs.FaultCounts) + TestConstants.Comma + GetText(MessageIDs.FaultStatus));
            foreach (ECMFaultInfo fault in m_ITestModel.GetECMFaultCodeData())
            {
                builder.AppendLine(fault.FaultCode + TestConstants.Comma + fault.FaultCounts + TestConstants.Comma + GetText(fault.FaultActive == TestConstants.FaultActive ? MessageIDs.FaultActive : MessageIDs.FaultInactive));
            }

            try
            {
                File.WriteAllText(m_ITestModel.GetExternalFileName(), builder.ToString());
            }
            catch (Exception ex)
            {
                m_Main.Invoke(m_ErrorDisplay.ErrorDelegate, ex.Message);
            }
        }

        /// <summary>
        /// A check log: its heading, then a line of name, value and unit a result, in the order of its keys.
        /// </summary>
        private void AppendLog(StringBuilder builder, MessageIDs log, Dictionary<int, CSVFileParametersInfo> results)
        {
            builder.AppendLine(GetText(log));
            builder.AppendLine(GetText(MessageIDs.ParameterName) + TestConstants.Comma + GetText(MessageIDs.CSVColumnValue) + TestConstants.Comma + GetText(MessageIDs.CSVColumnUnit));
            foreach (KeyValuePair<int, CSVFileParametersInfo> result in results.OrderBy(item => item.Key))
            {
                builder.AppendLine(GetText(LogParameters.MessageOf(result.Value.ParameterId)) + TestConstants.Comma + result.Value.ParameterValue + TestConstants.Comma + result.Value.ParameterUnit);
            }
        }

        // To Get flxTestParameters RowCount 
        private int GetRowCount(string addFaultParam)      
        {
            return m_Main.flxTestParameters.Rows.Count;
        }        

        /// <summary>
        /// Description: To get the string of the parameter.
        /// </summary>
        /// <returns>reference to the string builder</returns>
        private StringBuilder GetGridSetpointsString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder1));
            builder.Append(",");
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder2));
            builder.Append(",");
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder3));
            builder.Append(",");
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder4));
            builder.Append(",");
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder5));
            builder.Append(",");
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder6));
            builder.Append(",");
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder7));
            builder.Append(",");
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder8));
            builder.Append(",");
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder9));
            builder.Append(",");
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder10));
            builder.Append(",");
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder11));
            builder.Append(",");
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder12));
            builder.Append(",");
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder13));
            builder.Append(",");
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder14));
            builder.Append(",");
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder15));
            builder.Append(",");
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder16));
            builder.Append(",");
            builder.Append(GetResultColumnValue(TestConstants.LogElementIndexOrder17));
            return builder;
        }

        /// <summary>
        /// Description : Returns the text of the value column of flex grid for the given row.
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        private string GetResultColumnValue(int rowIndex)
        {
            return Convert.ToString(m_Main.flxTestParameters[rowIndex, TestConstants.ValueColumnIndex]);
        }

        /// <summary>
        /// Creating the string for the log file
        /// </summary>
        /// <returns>refrence to the string builder</returns>
        private StringBuilder CreateStringBuilderInstance()
        {
            return new StringBuilder();
        }

#if EOL_TEST_MODES_LEFT_OUT
        /// <summary>
        /// Description : To select the mode of testing, in this case FA or PP mode.
        /// </summary>
        /// <param name="index">refers to the parameter received from the EOL model</param>
        /// <returns></returns>
        private string GetTestingMode(AbortReasonStatus index)
        {
            string abortReason = ApplicationConstants.TestModeFA;

            switch (index.ToString())
            {
                case ApplicationConstants.AbortReasonStatusMode2:
                    abortReason = ApplicationConstants.TestModePP;
                    break;
                case ApplicationConstants.AbortReasonStatusMode3:
                    abortReason = ApplicationConstants.TestModeLinkage;
                    break;
                case ApplicationConstants.AbortReasonStatusMode4:
                    abortReason = ApplicationConstants.TestModePositionP2;
                    break;
                case ApplicationConstants.AbortReasonStatusMode5:
                    abortReason = ApplicationConstants.TestModeBinaryP3;
                    break;
                default:
                    abortReason = ApplicationConstants.TestModeFA;
                    break;
            }
            return abortReason;
        }

        /// <summary>
        /// Description : To select the responses for the given condition.
        /// </summary>
        /// <param name="index">refers to the parameter received from the EOL model</param>
        /// <returns></returns>
        private string GetResponse(RepairDecisionStatus index)
        {
            switch (index.ToString())
            {
                case ApplicationConstants.RepairDecisionStatusRepairOption1:
                    return ApplicationConstants.abortReason1;
                case ApplicationConstants.RepairDecisionStatusRepairOption2:
                    return ApplicationConstants.abortReason2;
                case ApplicationConstants.RepairDecisionStatusRepairOption3:
                    return ApplicationConstants.abortReason3;
                default:
                    return ApplicationConstants.abortReason1;
            }
        }
#endif

        #region Events
#if INIT_EVENT_LEFT_OUT

        /// <summary>
        /// Initializes the presenter from the initialization event information.
        /// </summary>
        /// <param name="sender">Initialization event sender.</param>
        /// <param name="e">Initialization event information.</param>
        private void OnInitEvent(object sender, InitArgs e)
        {
            ApplicationInfo.CreateInstance((IKernel)e.IKernel);
            this.m_ErrorDisplay = e.IErrorDisplay;
            m_ePublisher = EventPublisherFactory.NewEventPublisher(ApplicationInfo.Instance.AppKernel);
            m_APTEnable = Convert.ToBoolean(e.RegistrySubkey);
            m_stringProvider = (ILocalizedStringProvider)ApplicationInfo.Instance.AppKernel.GetService(typeof(ILocalizedStringProvider));
            m_Main.Visible = EvaluateEnabledStatus();
            this.LoadUIPage();
            this.OnSubscribeInitEvent(new object(), new EventArgs());
        }
#endif
        #endregion Events
    }
}
