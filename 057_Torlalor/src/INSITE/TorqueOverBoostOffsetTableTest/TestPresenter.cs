using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.TorqueOverBoostOffsetTableTest.Model;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.TorqueOverBoostOffsetTableTest;
using IGroup = Torlalor.JALNOTEC.CNL.SpecialFeatures.ParameterHelper.IGroup;
using ParameterValueGroup = Torlalor.JALNOTEC.CNL.SpecialFeatures.ParameterHelper.ParameterValueGroup;

namespace Torlalor.INSITE.TorqueOverBoostOffsetTableTest
{
    /// <summary>
    /// Joins the test's page and model: it fills the monitor grid, the adjustable parameters and
    /// the offset table (row 0 the intake manifold pressures, column 0 the supply gas methane
    /// percentages, the offsets between) from the ECM, writes the values the page applies,
    /// restores the originals, enables and disables torque over boost, and at the end of the test
    /// offers to save what was written to the ECM's EEPROM.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        private const string ResourceBaseName = "Torlalor.INSITE.TorqueOverBoostOffsetTableTest.TestResources";

        private static readonly Dictionary<TestStatus, MessageIDs> StatusMessages = new Dictionary<TestStatus, MessageIDs>
        {
            { TestStatus.EngineStopped, MessageIDs.EngineStoppedStatusText },
            { TestStatus.WriteSuccessfully, MessageIDs.ECMwriteSuccessStatusext },
            { TestStatus.TorqueOverBoostDisables, MessageIDs.TorqueOverBoostDisabledStatusText },
            { TestStatus.TorqueOverBoostEnables, MessageIDs.TorqueOverBoostEnabledStatusText }
        };

        private readonly ITestView testView;
        private readonly List<AdjustableParameter> adjustables = new List<AdjustableParameter>();
        private readonly List<TorqueOverBoostOffsetParameter> cells = new List<TorqueOverBoostOffsetParameter>();
        private ITestModel testModel;
        private ILocalizedStringProvider stringProvider;
        private IErrorDisplay errorDisplay;
        private bool startEnabled = true;

        // Values were written to RAM since the last save; the last save or restore failed
        private bool changesApplied;
        private bool operationFailed;

        /// <summary>
        /// The presenter of the page: it follows the page's events from now on.
        /// </summary>
        public TestPresenter(ITestView testView)
        {
            this.testView = testView;
            testView.SetModel += SetModel;
            testView.Initialize += (regKeyPath, errorDisplayValue, kernel) => Init(regKeyPath, errorDisplayValue, kernel);
            testView.LoadUIPage += LoadUIPage;
            testView.UnloadUIPage += Unload;
            testView.OnStartTest += StartTest;
            testView.OnStopTest += StopTest;
            testView.torqueOverBoostButton_Click += OnTorqueOverBoostButtonClicked;
            testView.TestActiveRequested += IsTestActive;
            testView.CanExitRequested += () => !IsTestActive();
        }

        public bool _InitaializationCompleted { get; set; }

        #region ITestPresenter

        public void SetModel(ITestModel testModel)
        {
            this.testModel = testModel;
        }

        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errorDisplay = errorDisplayValue as IErrorDisplay;
            stringProvider = LocalizedStringProvider.FromResourceManager(ResourceBaseName, typeof(TestPresenter).Assembly);
            testModel.TestStatusUpdated += OnTestStatusUpdated;
            testModel.ErrorOccurred += OnErrorOccurred;
            testModel.ErrorOccurredInOperation += OnErrorOccurredInOperation;
            testModel.MonitorUpdated += OnMonitorUpdated;
        }

        /// <summary>
        /// Fills the page from the ECM. A test the ECM does not support (its enable parameter not
        /// 1, or no offset table) leaves the page disabled and cannot be started; with manual
        /// methane disabled (AN_MNPEN 0) the page is disabled.
        /// </summary>
        public void LoadUIPage()
        {
            testView.SetTitle(GetText(MessageIDs.Title));
            testView.SetSubtitle(GetText(MessageIDs.Subtitle));
            testView.InitializeUI(GetText(MessageIDs.StatusHeader), GetText(MessageIDs.MonitorsHeader), GetText(MessageIDs.AdjustableParametersHeader),
                GetText(MessageIDs.OriginalValueLabel), GetText(MessageIDs.CurrentValueLabel), GetText(MessageIDs.NewValueLabel),
                GetText(MessageIDs.ApplyButtonText), GetText(MessageIDs.DisableTorqueOverBoostButtonText), GetText(MessageIDs.RestoreAllOriginalValuesButtonText),
                GetText(MessageIDs.CoarseButtonText), GetText(MessageIDs.FineButtonText), GetText(MessageIDs.RichButtonText), GetText(MessageIDs.LeanButtonText),
                GetText(MessageIDs.SupplyGasMethanePercentLabel), GetText(MessageIDs.IntakeManifoldPressureLabel), GetText(MessageIDs.TorqueOverBoostOffsetsLabel),
                GetText(MessageIDs.ClearContextMenuText), GetText(MessageIDs.restoreOrgvalContextMenu));
            if (!isTestSupported())
            {
                setStartButtonEnableState(false);
                testView.OnAN_MNPENDisabled();
                testView.UpdateStatusArea(GetText(MessageIDs.TestNotSupportedMsg));
                return;
            }

            List<string> monitors = testModel.SupportedMonitorParametersList;
            testView.SetMonitorGridRowCount(monitors.Count);
            for (int row = 0; row < monitors.Count; row++)
            {
                ParameterDisplayInfo info = testModel.GetParameterDisplayInfo(monitors[row]);
                testView.PopulateMonitorGrid(row, info.DisplayName, testModel.GetDisplayValue(monitors[row]) ?? string.Empty, info.DisplayUnit);
            }

            if (LoadTables(true))
            {
                ShowToolTips();
            }
            testModel.CAFMNLD_OriginalValue = testModel.Get_C_AFMNLD_value();
            ShowTorqueOverBoostButton();
            if (getAN_MNPENVAlue() == 0)
            {
                testView.OnAN_MNPENDisabled();
            }

            if (testModel.GetEngineSpeed() == 0)
            {
                testModel.TestStatus = TestStatus.EngineStopped;
            }
            _InitaializationCompleted = true;
        }

        /// <summary>
        /// Runs the ECM from RAM and follows the monitors; refused for a test the ECM does not
        /// support. A running test is not started again.
        /// </summary>
        public void StartTest()
        {
            if (!startEnabled)
            {
                testView.UpdateStatusArea(GetText(MessageIDs.TestNotSupportedMsg));
                return;
            }

            if (!IsTestActive())
            {
                testModel.StartTest();
            }
        }

        /// <summary>
        /// Ends the test. When values were written, asks whether to save them to EEPROM: a save
        /// needs the engine stopped (else the test goes on and the status says so) and a save the
        /// ECM does not run leaves the test running; after a save the key is cycled.
        /// </summary>
        public void StopTest()
        {
            if (!IsTestActive())
            {
                return;
            }

            if (changesApplied && MessageBox.Show(GetText(MessageIDs.SaveChangesMessageText), GetText(MessageIDs.Title), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (!testModel.CheckPreSaveCondition())
                {
                    testView.UpdateStatusArea(GetText(MessageIDs.ReduceEngineSpeedMsg));
                    return;
                }

                operationFailed = false;
                testModel.issueCopyRAMToEECommand();
                if (operationFailed)
                {
                    return;
                }
                changesApplied = false;
                testModel.KeySwitchOnOff();
            }
            testModel.StopTest();
        }

        /// <summary>
        /// The page closes: the model is no longer listened to and a running test is stopped
        /// without a question.
        /// </summary>
        public void Unload()
        {
            if (testModel == null)
            {
                return;
            }

            testModel.TestStatusUpdated -= OnTestStatusUpdated;
            testModel.ErrorOccurred -= OnErrorOccurred;
            testModel.ErrorOccurredInOperation -= OnErrorOccurredInOperation;
            testModel.MonitorUpdated -= OnMonitorUpdated;
            if (IsTestActive())
            {
                testModel.StopTest();
            }
            testModel = null;
        }

        public string GetTorqueOverBoostOriginalValue(int row, int col)
        {
            TorqueOverBoostOffsetParameter cell = Cell(row, col);
            return cell == null ? string.Empty : cell.originalValue;
        }

        public string GetTorqueOverBoostCurrentValue(int row, int col)
        {
            TorqueOverBoostOffsetParameter cell = Cell(row, col);
            return cell == null ? string.Empty : cell.currentVAlue;
        }

        public string GetTorqueOverBoostParameterId(int row, int col)
        {
            TorqueOverBoostOffsetParameter cell = Cell(row, col);
            return cell == null ? null : cell.parameterId;
        }

        /// <summary>
        /// Writes the value of a table cell to the ECM's RAM and shows what the ECM then holds. A
        /// value the model refuses (outside its limit) or the ECM does not take is not shown as
        /// written: the cell's tool tip gives the limit and the status says so.
        /// </summary>
        public void WriteParameter(int row, int col, string value)
        {
            TorqueOverBoostOffsetParameter cell = Cell(row, col);
            if (cell == null)
            {
                return;
            }

            int limit;
            if (!testModel.SetParameterValue(ToId(cell.parameterId), value, out limit))
            {
                string reason = LimitText(limit);
                if (reason != null)
                {
                    testView.ShowToolTip(reason, row, col);
                }
                testView.UpdateStatusArea((GetText(MessageIDs.EcmwriteUnsuccessErrorText) + " " + reason).TrimEnd());
                return;
            }

            cell.NewValue = value;
            cell.currentVAlue = testModel.GetDisplayValue(cell.parameterId) ?? value;
            testView.PopulateTorqueOverBoostOffsetTableGrid(row, col, cell.currentVAlue);
            Written();
        }

        public string GetAdjParameterId(int row)
        {
            return Adjustable(row) == null ? null : adjustables[row].parameterId;
        }

        public string GetAdjParmOriginalValue(int row)
        {
            return Adjustable(row) == null ? string.Empty : adjustables[row].originalValue;
        }

        public string GetAdjParmChangedValue(int row)
        {
            AdjustableParameter parameter = Adjustable(row);
            return parameter == null ? string.Empty : parameter.adjustedValue ?? parameter.originalValue;
        }

        public void WriteAdjustableParm(int row, string value)
        {
            AdjustableParameter parameter = Adjustable(row);
            int limit;
            if (parameter == null)
            {
                return;
            }

            if (!testModel.SetParameterValue(ToId(parameter.parameterId), value, out limit))
            {
                testView.UpdateStatusArea(GetText(MessageIDs.EcmwriteUnsuccessErrorText));
                return;
            }

            parameter.adjustedValue = testModel.GetDisplayValue(parameter.parameterId) ?? value;
            ParameterDisplayInfo info = testModel.GetParameterDisplayInfo(parameter.parameterId);
            testView.PopulateAdjustableParameterGrid(row, info.DisplayName, parameter.adjustedValue, info.DisplayUnit);
            Written();
        }

        /// <summary>
        /// Disables torque over boost by setting C_AFMNLD to 100, or enables it again by writing
        /// back the value it had when the page opened.
        /// </summary>
        public void OnTorqueOverBoostButtonClicked()
        {
            int value = testModel.Get_C_AFMNLD_value();
            if (value < 0)
            {
                testView.UpdateStatusArea(GetText(MessageIDs.EcmwriteUnsuccessErrorText));
                return;
            }

            bool disable = value != TestConstants.HundredValOfCAFMNLD;
            testModel.set_C_AFMNLD_value((disable ? TestConstants.HundredValOfCAFMNLD : testModel.CAFMNLD_OriginalValue).ToString(CultureInfo.InvariantCulture));
            if (ShowTorqueOverBoostButton() != disable)
            {
                testView.UpdateStatusArea(GetText(MessageIDs.EcmwriteUnsuccessErrorText));
                return;
            }
            changesApplied = true;
            testModel.TestStatus = disable ? TestStatus.TorqueOverBoostDisables : TestStatus.TorqueOverBoostEnables;
        }

        public string GetParameterName(int parameterId)
        {
            return testModel.GetParameterDisplayInfo(parameterId.ToString(CultureInfo.InvariantCulture)).DisplayName;
        }

        public int getAN_MNPENVAlue()
        {
            return testModel.GetAN_MNPENvalue();
        }

        /// <summary>
        /// Asks first, then writes every value read when the page opened (the adjustable
        /// parameters, the table, C_AFMNLD) back to the ECM, cycles the key and shows what the ECM
        /// then holds; a value it could not write is reported.
        /// </summary>
        public void OnRestoreAllOriginalValuesBtnClick()
        {
            if (MessageBox.Show(GetText(MessageIDs.RestoreMessage), GetText(MessageIDs.Title), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            var group = new ParameterValueGroup();
            foreach (AdjustableParameter parameter in adjustables)
            {
                group[ToId(parameter.parameterId)] = parameter.originalValue;
            }

            foreach (TorqueOverBoostOffsetParameter cell in cells)
            {
                group[ToId(cell.parameterId)] = cell.originalValue;
            }
            group[ToId(TestTokens.C_AFMNLD_token)] = testModel.CAFMNLD_OriginalValue.ToString(CultureInfo.InvariantCulture);

            operationFailed = false;
            testModel.RestoreAllOriginalValues(group);
            if (operationFailed)
            {
                return;
            }

            changesApplied = true;
            testModel.KeySwitchOnOff();
            LoadTables(false);
            testView.ClearChanges();
            ShowTorqueOverBoostButton();
            testView.UpdateStatusArea(GetText(MessageIDs.RestoreSuccessfullStatusText));
        }

        public bool isTestSupported()
        {
            return testModel.getTestEnableParmValue() == 1 && testModel.SupportedTorqueOverBoostOffsetParametersList.Count > 0;
        }

        public void setStartButtonEnableState(bool state)
        {
            startEnabled = state;
        }

        #endregion

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private bool IsTestActive()
        {
            return testModel != null && testModel.CurrentTestState == TestState.Running;
        }

        private TorqueOverBoostOffsetParameter Cell(int row, int col)
        {
            return cells.FirstOrDefault(cell => cell.row == row && cell.column == col);
        }

        private AdjustableParameter Adjustable(int row)
        {
            return row >= 0 && row < adjustables.Count ? adjustables[row] : null;
        }

        /// <summary>
        /// Reads the adjustable parameters and the table from the ECM and shows them; the first
        /// time, what it reads is kept as the original values. A group the ECM does not give is
        /// reported by the model and said in the status area.
        /// </summary>
        private bool LoadTables(bool originals)
        {
            IGroup adjustableGroup = testModel.ReadAllAdjusatableParms();
            IGroup pressures = testModel.ReadAllIntakeManifoldParms();
            IGroup methane = testModel.ReadAllSGMPParms();
            IGroup offsets = testModel.ReadAllTorqueParams();
            if (new[] { adjustableGroup, pressures, methane, offsets }.Any(group => group.LastStatus != ECMServicesErrorCodes.NoError))
            {
                testView.UpdateStatusArea(GetText(MessageIDs.ReadOperationFailed));
                return false;
            }

            testView.SetAdjustableParameterGridRowCount(adjustableGroup.Count);
            for (int row = 0; row < adjustableGroup.Count; row++)
            {
                IParameter parameter = adjustableGroup[row];
                string id = parameter.Id.ToString(CultureInfo.InvariantCulture);
                if (originals)
                {
                    adjustables.Add(new AdjustableParameter(row, id, parameter.DisplayValue));
                }
                adjustables[row].adjustedValue = parameter.DisplayValue;
                ParameterDisplayInfo info = testModel.GetParameterDisplayInfo(id);
                testView.PopulateAdjustableParameterGrid(row, info.DisplayName, parameter.DisplayValue, info.DisplayUnit);
                testView.PopulateAdjParamValues(row, adjustables[row].originalValue);
            }

            testView.SetTorqueOverBoostOffsetTableGridRowCount(methane.Count + 1);
            int firstPressure = ToId(TestTokens.IntakeManifoldPressure1_token);
            int firstMethane = ToId(TestTokens.SupplyGasMethanePercent1_token);
            int firstOffset = ToId(TestTokens.TorqueOverBoostOffset1_token);
            foreach (IParameter parameter in pressures.Concat(methane).Concat(offsets))
            {
                int row = 0;
                int col = 0;
                if (parameter.Id >= firstOffset)
                {
                    row = (parameter.Id - firstOffset) / 8 + 1;
                    col = (parameter.Id - firstOffset) % 8 + 1;
                }
                else if (parameter.Id >= firstMethane)
                {
                    row = parameter.Id - firstMethane + 1;
                }
                else
                {
                    col = parameter.Id - firstPressure + 1;
                }

                TorqueOverBoostOffsetParameter cell = Cell(row, col);
                if (originals && cell == null)
                {
                    cell = new TorqueOverBoostOffsetParameter(parameter.Id.ToString(CultureInfo.InvariantCulture), parameter.Name, row, col, parameter.DisplayValue);
                    cells.Add(cell);
                }
                cell.currentVAlue = parameter.DisplayValue;
                testView.PopulateTorqueOverBoostOffsetTableGrid(row, col, parameter.DisplayValue);
                testView.PopulateTorqueParamValues(row, col, cell.originalValue);
            }
            return true;
        }

        /// <summary>
        /// The tool tips of the table: an offset's pressure and methane with the compensation
        /// limits, a pressure's or methane percentage's range.
        /// </summary>
        private void ShowToolTips()
        {
            string lower = testModel.GetDisplayValue(TestTokens.TorqueOverBoostCompensationLowerLimit_Token);
            string upper = testModel.GetDisplayValue(TestTokens.TorqueOverBoostCompensationUpperLimit_Token);
            string between = GetText(MessageIDs.BetweentoolTip);
            foreach (TorqueOverBoostOffsetParameter cell in cells)
            {
                string text;
                if (cell.row == 0)
                {
                    text = string.Format(CultureInfo.CurrentCulture, between, 0, testModel.GetMaxIntakeParmMaxmLimit());
                }
                else if (cell.column == 0)
                {
                    text = string.Format(CultureInfo.CurrentCulture, between, 0, testModel.GetMaxSupplyGasParmLimit());
                }
                else
                {
                    text = string.Format(CultureInfo.CurrentCulture, GetText(MessageIDs.offsetParmToolTip), GetTorqueOverBoostCurrentValue(0, cell.column), GetTorqueOverBoostCurrentValue(cell.row, 0))
                        + " " + string.Format(CultureInfo.CurrentCulture, between, lower, upper);
                }
                testView.ShowToolTip(text, cell.row, cell.column);
            }
        }

        /// <summary>
        /// The text of the limit a value broke: not less than the compensation's lower limit, not
        /// greater than any other; null for none.
        /// </summary>
        private string LimitText(int limit)
        {
            if (limit == 0)
            {
                return null;
            }

            string value = testModel.GetDisplayValue(limit.ToString(CultureInfo.InvariantCulture));
            MessageIDs message = limit == ToId(TestTokens.TorqueOverBoostCompensationLowerLimit_Token) ? MessageIDs.LessThanToolTip : MessageIDs.GreaterThanToolTip;
            return string.Format(CultureInfo.CurrentCulture, GetText(message), value);
        }

        /// <summary>
        /// Shows the button that changes torque over boost from what the ECM holds; true when it
        /// is disabled (C_AFMNLD 100).
        /// </summary>
        private bool ShowTorqueOverBoostButton()
        {
            bool disabled = testModel.Get_C_AFMNLD_value() == TestConstants.HundredValOfCAFMNLD;
            testView.SetTorqueOverBoostButtonText(GetText(disabled ? MessageIDs.EnableTorqueOverBoostButtonText : MessageIDs.DisableTorqueOverBoostButtonText));
            return disabled;
        }

        private void Written()
        {
            changesApplied = true;
            testModel.TestStatus = TestStatus.WriteSuccessfully;
        }

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            testView.UpdateStatusArea(GetText(StatusMessages[e.Status]));
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int row = testModel.SupportedMonitorParametersList.IndexOf(e.ParameterId);
            if (row >= 0)
            {
                testView.UpdateMonitorGridParameterValue(row, e.Value);
            }
        }

        /// <summary>
        /// A save or restore the ECM did not take, a group it did not give, a stop it refused: the
        /// error display shows it.
        /// </summary>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            operationFailed = true;
            errorDisplay?.ShowError(e.Error);
        }

        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            errorDisplay?.ShowError(e.Error);
        }

        private string GetText(MessageIDs id)
        {
            return stringProvider.GetString(id);
        }
    }
}
