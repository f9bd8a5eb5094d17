using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
    /// <summary>
    /// Joins the page and the model: shows the monitors, the adjustable parameters and the lambda
    /// offset table (row 0 the supply gas methane percent points, column 0 the intake manifold
    /// pressure points, the offsets between) read from the ECM; while the test runs the values
    /// the page applies go to the ECM's RAM, and the stop saves them to its EEPROM.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        /// <summary>The first row of the adjustable parameter grid (under its header).</summary>
        private const int FirstAdjustableRow = 1;

        /// <summary>Lambda offset table rows and columns: one a point of each axis, and the axis.</summary>
        private const int LambdaTableRows = 9;
        private const int LambdaTableColumns = 3;

        /// <summary>The test's enable when the ECM lets it run.</summary>
        private const int TestEnabled = 1;

        private static readonly string[] MonitorTokens =
        {
            TestTokens.EngineSpeed_token, TestTokens.SensedSupplyGasMethanePercent_token, TestTokens.KiloWattLoad_token,
            TestTokens.IntakeManifoldPressure_Token, TestTokens.TorqueOverBoostCompensation_Token
        };

        private static readonly string[] AdjustableTokens =
        {
            TestTokens.BaseLambdaOffset_token, TestTokens.DesiredLambdaLowerLimit_token, TestTokens.DesiredLambdaUpperLimit_token
        };

        private readonly ITestView view;
        private readonly List<LambdaOffsetParameter> lambdaCells = new List<LambdaOffsetParameter>();
        private readonly List<AdjustableParameter> adjustables = new List<AdjustableParameter>();
        private readonly Dictionary<string, double[]> limits = new Dictionary<string, double[]>();
        private ITestModel model;
        private IErrorDisplay errorDisplay;
        private bool startEnabled = true;

        /// <summary>
        /// The presenter of the page; it listens to the page's events.
        /// </summary>
        public TestPresenter(ITestView testView)
        {
            this.view = testView;
            this.view.SetModel += this.SetModel;
            this.view.Initialize += this.Init;
            this.view.LoadUIPage += this.LoadUIPage;
            this.view.UnloadUIPage += this.Unload;
            this.view.OnStartTest += this.StartTest;
            this.view.OnStopTest += this.StopTest;
            this.view.closedLoopLambdaButton_Click += this.OnClosedLoopLambdaButtonClicked;
            this.view.TestActiveRequested += this.IsTestActive;
            this.view.CanExitRequested += () => true;
        }

        public bool _InitaializationCompleted { get; set; }

        public void SetModel(ITestModel testModel)
        {
            this.model = testModel;
        }

        /// <summary>
        /// Keeps the error display and listens to the model (set before).
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            this.errorDisplay = (IErrorDisplay)errorDisplayValue;
            this.model.ErrorOccurred += this.OnErrorOccurred;
            this.model.ErrorOccurredInOperation += this.OnErrorOccurredInOperation;
            this.model.MonitorUpdated += this.OnMonitorUpdated;
        }

        /// <summary>
        /// Shows the texts, the monitors, the adjustable parameters and the table as the ECM holds
        /// them (their original values), and the closed-loop lambda button for its mode; an ECM
        /// that does not enable the test is said so and the test cannot start.
        /// </summary>
        public void LoadUIPage()
        {
            this.view.SetTitle(Text(MessageIDs.Title));
            this.view.SetSubtitle(Text(MessageIDs.Subtitle));
            this.view.InitializeUI(Text(MessageIDs.StatusHeader), Text(MessageIDs.MonitorsHeader), Text(MessageIDs.AdjustableParametersHeader),
                Text(MessageIDs.OriginalValueLabel), Text(MessageIDs.CurrentValueLabel), Text(MessageIDs.NewValueLabel), Text(MessageIDs.ApplyButtonText),
                Text(MessageIDs.DisableClosedLoopLambdaButtonText), Text(MessageIDs.RestoreAllOriginalValuesButtonText), Text(MessageIDs.CoarseButtonText),
                Text(MessageIDs.FineButtonText), Text(MessageIDs.RichButtonText), Text(MessageIDs.LeanButtonText), Text(MessageIDs.SupplyGasMethanePercentLabel),
                Text(MessageIDs.IntakeManifoldPressureLabel), Text(MessageIDs.LambdaOffsetsLabel), Text(MessageIDs.ClearContextMenuText),
                Text(MessageIDs.restoreOrgvalContextMenu));
            this.FillLists();

            List<string> monitors = this.model.SupportedMonitorParametersList;
            this.view.SetMonitorGridRowCount(monitors.Count);
            for (int row = 0; row < monitors.Count; row++)
            {
                ParameterDisplayInfo info = this.model.GetParameterDisplayInfo(monitors[row]);
                this.view.PopulateMonitorGrid(row, info.DisplayName, this.model.GetDisplayValue(monitors[row]), info.DisplayUnit);
            }

            List<string> adjustable = this.model.SupportedAdjustableParametersList;
            this.view.SetAdjustableParameterGridRowCount(FirstAdjustableRow + adjustable.Count);
            this.adjustables.Clear();
            for (int index = 0; index < adjustable.Count; index++)
            {
                this.adjustables.Add(new AdjustableParameter(FirstAdjustableRow + index, adjustable[index], null));
            }

            this.view.SetLambdaOffsetTableGridRowCount(LambdaTableRows);
            this.lambdaCells.Clear();
            for (int index = 0; index < this.model.SupportedIntakeManifoldParametersList.Count; index++)
            {
                this.AddCell(this.model.SupportedIntakeManifoldParametersList[index], index + 1, 0);
            }

            for (int index = 0; index < this.model.SupportedSupplyGasParametersList.Count; index++)
            {
                this.AddCell(this.model.SupportedSupplyGasParametersList[index], 0, index + 1);
            }

            // Cell (x, y) of the table of two columns is its offset y * 2 + x.
            for (int index = 0; index < this.model.SupportedLambdaOffsetParametersList.Count; index++)
            {
                this.AddCell(this.model.SupportedLambdaOffsetParametersList[index], (index / 2) + 1, (index % 2) + 1);
            }

            this.ReadValues(true);
            this.ShowClosedLoopLambda(false);
            if (!this.isTestSupported())
            {
                this.view.UpdateStatusArea(Text(MessageIDs.TestNotSupportedMsg));
                this.setStartButtonEnableState(false);
            }

            this._InitaializationCompleted = true;
        }

        /// <summary>
        /// Starts the test (the ECM runs from RAM, the monitors are followed) and shows the values
        /// the ECM holds; with multipoint injection adjustment disabled the table cannot be
        /// changed. A test the ECM does not enable is not started.
        /// </summary>
        public void StartTest()
        {
            if (this.IsTestActive())
            {
                return;
            }

            if (!this.startEnabled || !this.isTestSupported())
            {
                this.view.UpdateStatusArea(Text(MessageIDs.TestNotSupportedMsg));
                return;
            }

            if (this.model.StartTest() != TestState.Running)
            {
                return;
            }

            this.view.UpdateStatusArea(string.Empty);
            this.view.ClearChanges();
            this.ReadValues(false);
            if (this.getMNPAJENValue() != TestEnabled)
            {
                this.view.OnMNPAJENdisabled();
                this.view.onMNPAJENDisabledStyle();
            }
        }

        /// <summary>
        /// Stops the test: changes not applied are applied or dropped as the user says, the
        /// closed-loop lambda mode goes back to its original, and values that differ from the
        /// originals are saved to the EEPROM when closed-loop lambda is enabled (else the status
        /// says they were not saved); the ECM then returns to its default mode and its key is
        /// cycled.
        /// </summary>
        public void StopTest()
        {
            if (!this.IsTestActive())
            {
                return;
            }

            if (this.view.ApplyButtonState())
            {
                this.view.OnStopConfirm();
            }

            try
            {
                if (this.model.Get_C_AFMODE_value() != this.model.CAFMODE_OriginalValue)
                {
                    this.model.set_C_AFMODE_value(this.model.CAFMODE_OriginalValue.ToString(CultureInfo.InvariantCulture));
                    this.ShowClosedLoopLambda(false);
                }

                bool changed = this.lambdaCells.Any(cell => cell.currentVAlue != cell.originalValue)
                    || this.adjustables.Any(parameter => parameter.adjustedValue != null && parameter.adjustedValue != parameter.originalValue);
                if (changed && this.model.CheckPreSaveCondition())
                {
                    this.model.issueCopyRAMToEECommand();
                }
                else if (changed)
                {
                    this.view.UpdateStatusArea(Text(MessageIDs.ClosedLoopLambdaDisabledStatusText) + " " + Text(MessageIDs.WriteUnsccessfull));
                }

                this.model.setDefaultMode();
                this.model.KeySwitchOnOff();
            }
            catch (Exception)
            {
                this.errorDisplay.ShowError(TestError.StopOperationFailed);
            }

            this.model.StopTest();
            this.view.ClearChanges();
        }

        /// <summary>
        /// The page closes: a running test is stopped and the model is no longer listened to.
        /// </summary>
        public void Unload()
        {
            if (this.model == null)
            {
                return;
            }

            this.StopTest();
            this.model.ErrorOccurred -= this.OnErrorOccurred;
            this.model.ErrorOccurredInOperation -= this.OnErrorOccurredInOperation;
            this.model.MonitorUpdated -= this.OnMonitorUpdated;
            this.model = null;
        }

        /// <summary>
        /// Enables closed-loop lambda when it is disabled, else disables it, while the test runs.
        /// </summary>
        public void OnClosedLoopLambdaButtonClicked()
        {
            if (!this.IsTestActive())
            {
                return;
            }

            bool enable = this.model.Get_C_AFMODE_value() != Parameters.ClosedLoopLambdaEnabled;
            try
            {
                this.model.set_C_AFMODE_value(enable ? Parameters.ClosedLoopLambdaEnabled.ToString(CultureInfo.InvariantCulture) : "0");
                this.ShowClosedLoopLambda(true);
            }
            catch (Exception)
            {
                this.view.UpdateStatusArea(string.Format(CultureInfo.CurrentCulture, Text(MessageIDs.EcmwriteUnsuccessErrorText), this.GetParameterName(int.Parse(Parameters.Control_AFMODE, CultureInfo.InvariantCulture))));
            }
        }

        /// <summary>
        /// Writes the original values of the table and the adjustable parameters back to the ECM's
        /// RAM while the test runs, and shows what it then holds.
        /// </summary>
        public void OnRestoreAllOriginalValuesBtnClick()
        {
            if (!this.IsTestActive())
            {
                return;
            }

            IParameterValueGroup group = new Kernel.DataServices.ParameterValueGroup();
            this.lambdaCells.ForEach(cell => group.AddParameterValue(cell.parameterId, cell.originalValue));
            this.adjustables.ForEach(parameter => group.AddParameterValue(parameter.parameterId, parameter.originalValue));
            this.model.RestoreAllOriginalValues(group);
            this.view.ClearChanges();
            if (this.ReadValues(false) && this.lambdaCells.All(cell => cell.currentVAlue == cell.originalValue))
            {
                this.adjustables.ForEach(parameter => parameter.adjustedValue = null);
                this.view.UpdateStatusArea(Text(MessageIDs.RestoreSuccessfullStatusText));
            }
        }

        /// <summary>
        /// Writes a value of the table (an offset or a point of an axis) to the ECM's RAM. A value
        /// that is no number, or outside the parameter's limits, is not sent: a tool tip on the
        /// cell says why. A value the ECM does not take is said in the status.
        /// </summary>
        public void WriteParameter(int row, int col, string value)
        {
            LambdaOffsetParameter cell = this.FindCell(row, col);
            double number;
            if (cell == null)
            {
                return;
            }

            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                this.view.ShowToolTip(Text(MessageIDs.offsetParmToolTip), row, col);
                return;
            }

            double[] limit = this.limits[cell.parameterId];
            if (row > 0 && col > 0 && (number < limit[0] || number > limit[1]))
            {
                this.view.ShowToolTip(string.Format(CultureInfo.CurrentCulture, Text(MessageIDs.BetweentoolTip), limit[0], limit[1]), row, col);
                return;
            }

            if (number < limit[0] || number > limit[1])
            {
                MessageIDs tip = number < limit[0] ? MessageIDs.GreaterThanToolTip : MessageIDs.LessThanToolTip;
                this.view.ShowToolTip(string.Format(CultureInfo.CurrentCulture, Text(tip), number < limit[0] ? limit[0] : limit[1]), row, col);
                return;
            }

            if (this.Write(cell.parameterId, value))
            {
                cell.currentVAlue = this.model.GetDisplayValue(cell.parameterId);
                this.view.PopulateLambdaOffsetTableGrid(row, col, cell.currentVAlue);
            }
        }

        public string GetLambdaParameterId(int row, int col)
        {
            LambdaOffsetParameter cell = this.FindCell(row, col);
            return cell == null ? null : cell.parameterId;
        }

        public string GetLambdaOriginalValue(int row, int col)
        {
            LambdaOffsetParameter cell = this.FindCell(row, col);
            return cell == null ? null : cell.originalValue;
        }

        public string GetLambdaCurrentValue(int row, int col)
        {
            LambdaOffsetParameter cell = this.FindCell(row, col);
            return cell == null ? null : cell.currentVAlue;
        }

        public string GetAdjParameterId(int row)
        {
            AdjustableParameter parameter = this.FindAdjustable(row);
            return parameter == null ? null : parameter.parameterId;
        }

        public string GetAdjParmOriginalValue(int row)
        {
            AdjustableParameter parameter = this.FindAdjustable(row);
            return parameter == null ? null : parameter.originalValue;
        }

        /// <summary>
        /// The value last written to the adjustable parameter, else its original.
        /// </summary>
        public string GetAdjParmChangedValue(int row)
        {
            AdjustableParameter parameter = this.FindAdjustable(row);
            return parameter == null ? null : parameter.adjustedValue ?? parameter.originalValue;
        }

        /// <summary>
        /// Writes an adjustable parameter's value to the ECM's RAM; one that is no number is not
        /// sent, and one the ECM does not take is said in the status.
        /// </summary>
        public void WriteAdjustableParm(int row, string value)
        {
            AdjustableParameter parameter = this.FindAdjustable(row);
            double number;
            if (parameter == null)
            {
                return;
            }

            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                this.view.UpdateStatusArea(Text(MessageIDs.offsetParmToolTip));
                return;
            }

            if (this.Write(parameter.parameterId, value))
            {
                parameter.adjustedValue = this.model.GetDisplayValue(parameter.parameterId);
                ParameterDisplayInfo info = this.model.GetParameterDisplayInfo(parameter.parameterId);
                this.view.PopulateAdjustableParameterGrid(row, info.DisplayName, parameter.adjustedValue, info.DisplayUnit);
            }
        }

        public string GetParameterName(int parameterId)
        {
            return this.model.GetParameterDisplayInfo(parameterId.ToString(CultureInfo.InvariantCulture)).DisplayName;
        }

        public int getMNPAJENValue()
        {
            return this.model.GetMNPAJENvalue();
        }

        /// <summary>
        /// The ECM enables the test.
        /// </summary>
        public bool isTestSupported()
        {
            return this.model.getTestEnableParmValue() == TestEnabled;
        }

        /// <summary>
        /// Whether the test may be started.
        /// </summary>
        public void setStartButtonEnableState(bool state)
        {
            this.startEnabled = state;
        }

        private static string Text(MessageIDs id)
        {
            return TestResources.Text(id);
        }

        /// <summary>
        /// A limit as a number; one the ECM does not give is none.
        /// </summary>
        private static double ToLimit(string value, double none)
        {
            double number;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : none;
        }

        /// <summary>
        /// The test's parameters go into the model's lists once.
        /// </summary>
        private void FillLists()
        {
            if (this.model.SupportedMonitorParametersList.Count > 0)
            {
                return;
            }

            this.model.SupportedMonitorParametersList.AddRange(MonitorTokens);
            this.model.SupportedAdjustableParametersList.AddRange(AdjustableTokens);
            for (int index = 0; index < 8; index++)
            {
                this.model.SupportedIntakeManifoldParametersList.Add((int.Parse(TestTokens.IntakeManifoldPressure1_token, CultureInfo.InvariantCulture) + index).ToString(CultureInfo.InvariantCulture));
            }

            this.model.SupportedSupplyGasParametersList.AddRange(new[] { TestTokens.SupplyGasMethanePercent1_token, TestTokens.SupplyGasMethanePercent2_token });
            for (int index = 0; index < 16; index++)
            {
                this.model.SupportedLambdaOffsetParametersList.Add((int.Parse(TestTokens.LambdaOffset1_token, CultureInfo.InvariantCulture) + index).ToString(CultureInfo.InvariantCulture));
            }
        }

        private void AddCell(string parameterId, int row, int col)
        {
            this.lambdaCells.Add(new LambdaOffsetParameter(parameterId, this.GetParameterName(int.Parse(parameterId, CultureInfo.InvariantCulture)), row, col, null));
        }

        /// <summary>
        /// Reads the table and the adjustable parameters from the ECM and shows them; read first,
        /// they are the originals. The axes' upper limits are the ECM's. False when they cannot
        /// be read (the model reports it).
        /// </summary>
        private bool ReadValues(bool original)
        {
            List<IGroup> groups = new List<IGroup>
            {
                this.model.ReadAllIntakeManifoldParms(), this.model.ReadAllSGMPParms(), this.model.readAllLambdaParams(), this.model.ReadAllAdjusatableParms()
            };
            if (groups.Contains(null))
            {
                return false;
            }

            string intakeLimit = this.model.GetIntakeParmMaxlimit();
            string supplyGasLimit = this.model.GetSupplyGasParmlimit();
            foreach (IParameter parameter in groups.SelectMany(group => group))
            {
                string parameterId = parameter.Id.ToString(CultureInfo.InvariantCulture);
                LambdaOffsetParameter cell = this.lambdaCells.FirstOrDefault(item => item.parameterId == parameterId);
                AdjustableParameter adjustable = this.adjustables.FirstOrDefault(item => item.parameterId == parameterId);
                string maximum = cell == null || (cell.row > 0 && cell.column > 0) ? parameter.MaxDisplayValue : cell.column == 0 ? intakeLimit : supplyGasLimit;
                this.limits[parameterId] = new[] { ToLimit(parameter.MinDisplayValue, double.NegativeInfinity), ToLimit(maximum, double.PositiveInfinity) };
                if (cell != null)
                {
                    cell.currentVAlue = parameter.DisplayValue;
                    cell.originalValue = original ? parameter.DisplayValue : cell.originalValue;
                    this.view.PopulateLambdaOffsetTableGrid(cell.row, cell.column, cell.currentVAlue);
                    this.view.PopulateLambdaParmValues(cell.row, cell.column, cell.originalValue);
                }
                else if (adjustable != null)
                {
                    adjustable.originalValue = original ? parameter.DisplayValue : adjustable.originalValue;
                    ParameterDisplayInfo info = this.model.GetParameterDisplayInfo(parameterId);
                    this.view.PopulateAdjustableParameterGrid(adjustable.rowId, info.DisplayName, parameter.DisplayValue, info.DisplayUnit);
                    this.view.PopulateAdjParmValues(adjustable.rowId, adjustable.originalValue);
                }
            }

            return true;
        }

        /// <summary>
        /// Writes a value to the ECM's RAM; true when it took it, else the status says so.
        /// </summary>
        private bool Write(string parameterId, string value)
        {
            int blockedParameterId;
            if (this.model.SetParameterValue(int.Parse(parameterId, CultureInfo.InvariantCulture), value, out blockedParameterId))
            {
                this.model.TestStatus = TestStatus.WriteSuccessfully;
                this.view.UpdateStatusArea(Text(MessageIDs.ECMwriteSuccessStatusext));
                return true;
            }

            this.view.UpdateStatusArea(string.Format(CultureInfo.CurrentCulture, Text(MessageIDs.EcmwriteUnsuccessErrorText), this.GetParameterName(blockedParameterId)));
            return false;
        }

        /// <summary>
        /// The closed-loop lambda button offers the other mode; after a change the status says
        /// which mode the ECM is in.
        /// </summary>
        private void ShowClosedLoopLambda(bool showStatus)
        {
            bool enabled = this.model.Get_C_AFMODE_value() == Parameters.ClosedLoopLambdaEnabled;
            this.view.SetClosedLoopLambdaButtonText(Text(enabled ? MessageIDs.DisableClosedLoopLambdaButtonText : MessageIDs.EnableClosedLoopLambdaButtonText));
            if (showStatus)
            {
                this.model.TestStatus = enabled ? TestStatus.ClosedLoopLmabdaEnables : TestStatus.ClosedLoopLambdaDisables;
                this.view.UpdateStatusArea(Text(enabled ? MessageIDs.ClosedLoopLambdaEnablebledStatusText : MessageIDs.ClosedLoopLambdaDisabledStatusText));
            }
        }

        private LambdaOffsetParameter FindCell(int row, int col)
        {
            return this.lambdaCells.FirstOrDefault(cell => cell.row == row && cell.column == col);
        }

        private AdjustableParameter FindAdjustable(int row)
        {
            return this.adjustables.FirstOrDefault(parameter => parameter.rowId == row);
        }

        private bool IsTestActive()
        {
            return this.model != null && this.model.CurrentTestState == TestState.Running;
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            this.errorDisplay.ShowError(e.Error);
        }

        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            this.errorDisplay.ShowError(e.Error);
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int row = this.model.SupportedMonitorParametersList.IndexOf(e.ParameterId);
            if (row >= 0)
            {
                this.view.UpdateMonitorGridParameterValue(row, e.Value);
            }
        }
    }
}
