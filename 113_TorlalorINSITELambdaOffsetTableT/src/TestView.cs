using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
    /// <summary>
    /// The test's page: status, monitors, the adjustable parameters (original, current and new
    /// value) and the lambda offset table with the selected cell's original, current and new
    /// value, coarse or fine lean and rich steps, Apply, the closed-loop lambda button and Restore
    /// All Original Values. Values typed or stepped are kept as changes until applied; the shell
    /// starts and stops the test through the page's test operations. Its events go to the
    /// presenter it makes.
    /// </summary>
    [Guid("D4B3A0E1-7C52-4E8A-9F13-01130A7E0002")]
    [ComVisible(true)]
    [ProgId("Torlalor.LambdaOffsetTableTestView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        /// <summary>The lean and rich steps, in thousandths of lambda (the ECM's unit).</summary>
        private const double CoarseStep = 10;
        private const double FineStep = 1;
        private const int OriginalColumn = 1;
        private const int CurrentColumn = 2;
        private const int NewColumn = 3;
        private const int UnitColumn = 4;

        private readonly ITestPresenter presenter;

        /// <summary>The table's changes not yet applied, by cell (row, column).</summary>
        private readonly Dictionary<Point, string> lambdaChanges = new Dictionary<Point, string>();

        /// <summary>The adjustable parameters' changes not yet applied, by row.</summary>
        private readonly Dictionary<int, string> adjustableChanges = new Dictionary<int, string>();

        private Point selectedCell = new Point(-1, -1);
        private bool running;
        private bool tableLocked;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public TestView()
        {
            this.InitializeComponent();
            this.presenter = new TestPresenter(this);
            this.SetRunning(false);
        }

        public event Func<bool> CanExitRequested;

        public event Func<bool> TestActiveRequested;

        public event Action OnStartTest;

        public event Action OnStopTest;

        public event Action LoadUIPage;

        public event Action UnloadUIPage;

        public event Action<ITestModel> SetModel;

        public event Action<string, IErrorDisplay, object> Initialize;

        public event Action closedLoopLambdaButton_Click;

        #region ECMTestPage

        /// <summary>
        /// The helper is the test's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            this.SetModel?.Invoke(this.GetDocument<ITestModel>(pUnkHelper));
        }

        protected override void Init(string regKeyPath)
        {
            this.Initialize?.Invoke(regKeyPath, this.errorDisplay, this.Kernel);
        }

        protected override void UnLoad()
        {
            this.UnloadUIPage?.Invoke();
        }

        protected override void StartTest()
        {
            this.OnStartTest?.Invoke();
            this.SetRunning(this.IsTestActive());
        }

        protected override void StopTest()
        {
            this.OnStopTest?.Invoke();
            this.SetRunning(this.IsTestActive());
        }

        #endregion

        #region IECMTestPageOperation2

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            vbCanExit = this.CanExitRequested == null || this.CanExitRequested();
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            return this.IsTestActive();
        }

        void IECMTestPageOperation2.StartTest()
        {
            this.StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            this.StopTest();
        }

        #endregion

        #region ITestView

        public void UpdateStatusArea(string status)
        {
            this.rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader, string adjustableParameterHeader, string originalValueLabelText, string currentValueLabelText, string newaValueLabelText,
            string applyButtonText, string closedLoopLambdaButtonText, string restoreOriginalValuesButtonText, string coarseLabelText, string fineLabelText, string richLabelText, string leanLabelText,
            string supplyGasMethaneLabelText, string intakeManifoldText, string lambdaOffsetText, string ClearContextMenuText, string restoreOrgvalContextMenu)
        {
            this.gbxStatus.Text = statusHeader;
            this.gbxMonitors.Text = monitorsHeader;
            this.gbxAdjustable.Text = adjustableParameterHeader;
            this.gridAdjustable[0, OriginalColumn] = originalValueLabelText;
            this.gridAdjustable[0, CurrentColumn] = currentValueLabelText;
            this.gridAdjustable[0, NewColumn] = newaValueLabelText;
            this.lblOriginal.Text = originalValueLabelText;
            this.lblCurrent.Text = currentValueLabelText;
            this.lblNew.Text = newaValueLabelText;
            this.btnApply.Text = applyButtonText;
            this.btnClosedLoopLambda.Text = closedLoopLambdaButtonText;
            this.btnRestore.Text = restoreOriginalValuesButtonText;
            this.rbCoarse.Text = coarseLabelText;
            this.rbFine.Text = fineLabelText;
            this.btnRich.Text = richLabelText;
            this.btnLean.Text = leanLabelText;
            this.lblSupplyGas.Text = supplyGasMethaneLabelText;
            this.lblIntake.Text = intakeManifoldText;
            this.gbxLambda.Text = lambdaOffsetText;
            this.miClear.Text = ClearContextMenuText;
            this.miRestore.Text = restoreOrgvalContextMenu;
        }

        public void SetTitle(string title)
        {
            this.Text = title;
            this.lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            this.lblSubtitle.Text = subTitle;
        }

        public void PopulateMonitorGrid(int row, string displayName, string value, string unit)
        {
            this.gridMonitors[row, TestConstants.NameColumnIndex] = displayName;
            this.gridMonitors[row, TestConstants.ValueColumnIndex] = value;
            this.gridMonitors[row, TestConstants.UnitsColumnIndex] = unit;
        }

        /// <summary>
        /// Shows an adjustable parameter's name, current value and unit; a change not applied is
        /// dropped.
        /// </summary>
        public void PopulateAdjustableParameterGrid(int row, string displayName, string value, string unit)
        {
            this.gridAdjustable[row, TestConstants.NameColumnIndex] = displayName;
            this.gridAdjustable[row, CurrentColumn] = value;
            this.gridAdjustable[row, NewColumn] = null;
            this.gridAdjustable[row, UnitColumn] = unit;
            this.adjustableChanges.Remove(row);
            this.UpdateButtons();
        }

        /// <summary>
        /// Shows a value of the table as the ECM holds it; a change not applied is dropped.
        /// </summary>
        public void PopulateLambdaOffsetTableGrid(int row, int col, string value)
        {
            this.gridLambda[row, col] = value;
            this.lambdaChanges.Remove(new Point(row, col));
            this.ShowSelectedCell();
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            this.gridMonitors[row, TestConstants.ValueColumnIndex] = value;
        }

        public void SetClosedLoopLambdaButtonText(string text)
        {
            this.btnClosedLoopLambda.Text = text;
        }

        /// <summary>
        /// Apply can be pressed: there are changes not yet applied.
        /// </summary>
        public bool ApplyButtonState()
        {
            return this.lambdaChanges.Count + this.adjustableChanges.Count > 0;
        }

        /// <summary>
        /// Drops the changes not applied: the cells show the current values again.
        /// </summary>
        public void ClearChanges()
        {
            foreach (Point cell in new List<Point>(this.lambdaChanges.Keys))
            {
                this.gridLambda[cell.X, cell.Y] = this.presenter.GetLambdaCurrentValue(cell.X, cell.Y);
            }

            foreach (int row in this.adjustableChanges.Keys)
            {
                this.gridAdjustable[row, NewColumn] = null;
            }

            this.lambdaChanges.Clear();
            this.adjustableChanges.Clear();
            this.ShowSelectedCell();
        }

        public void PopulateAdjParmValues(int row, string originalVal)
        {
            this.gridAdjustable[row, OriginalColumn] = originalVal;
        }

        /// <summary>
        /// The original value of a cell of the table, shown while it is selected.
        /// </summary>
        public void PopulateLambdaParmValues(int row, int col, string originalVal)
        {
            if (this.selectedCell == new Point(row, col))
            {
                this.txtOriginal.Text = originalVal;
            }
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            this.gridMonitors.Rows.Count = rowCount;
        }

        public void SetAdjustableParameterGridRowCount(int rowCount)
        {
            this.gridAdjustable.Rows.Count = rowCount;
        }

        public void SetLambdaOffsetTableGridRowCount(int rowCount)
        {
            this.gridLambda.Rows.Count = rowCount;
        }

        public void ShowToolTip(string text, int row, int col)
        {
            this.toolTip.SetToolTip(this.gridLambda, text);
            this.toolTip.Show(text, this.gridLambda, col * this.gridLambda.Cols[0].Width, row * this.gridLambda.Rows.DefaultSize, 3000);
        }

        /// <summary>
        /// With multipoint injection adjustment disabled the table cannot be changed.
        /// </summary>
        public void OnMNPAJENdisabled()
        {
            this.tableLocked = true;
            this.gridLambda.AllowEditing = this.btnLean.Enabled = this.btnRich.Enabled = false;
        }

        /// <summary>
        /// Asks, when the test stops, whether the changes not applied are applied (and saved);
        /// else they are dropped.
        /// </summary>
        public void OnStopConfirm()
        {
            if (MessageBox.Show(TestResources.Text(MessageIDs.SaveChangesMessageText), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.ApplyChanges();
            }
            else
            {
                this.ClearChanges();
            }
        }

        /// <summary>
        /// The table is shown greyed.
        /// </summary>
        public void onMNPAJENDisabledStyle()
        {
            this.gridLambda.BackColor = SystemColors.Control;
        }

        #endregion

        private bool IsTestActive()
        {
            return this.TestActiveRequested != null && this.TestActiveRequested();
        }

        /// <summary>
        /// Values can be changed and applied while the test runs (the table not while it is
        /// locked).
        /// </summary>
        private void SetRunning(bool isRunning)
        {
            this.running = isRunning;
            this.gridLambda.AllowEditing = isRunning && !this.tableLocked;
            this.gridAdjustable.AllowEditing = isRunning;
            this.btnLean.Enabled = this.btnRich.Enabled = isRunning && !this.tableLocked;
            this.btnClosedLoopLambda.Enabled = this.btnRestore.Enabled = isRunning;
            if (!isRunning)
            {
                this.tableLocked = false;
                this.gridLambda.BackColor = SystemColors.Window;
            }

            this.UpdateButtons();
        }

        private void UpdateButtons()
        {
            this.btnApply.Enabled = this.running && this.ApplyButtonState();
        }

        /// <summary>
        /// The changes go to the ECM through the presenter, then those not taken are dropped.
        /// </summary>
        private void ApplyChanges()
        {
            foreach (KeyValuePair<Point, string> change in new List<KeyValuePair<Point, string>>(this.lambdaChanges))
            {
                this.presenter.WriteParameter(change.Key.X, change.Key.Y, change.Value);
            }

            foreach (KeyValuePair<int, string> change in new List<KeyValuePair<int, string>>(this.adjustableChanges))
            {
                this.presenter.WriteAdjustableParm(change.Key, change.Value);
            }

            this.ClearChanges();
        }

        /// <summary>
        /// A value of the table as changed (the new value of its cell).
        /// </summary>
        private void SetLambdaChange(int row, int col, string value)
        {
            this.lambdaChanges[new Point(row, col)] = value;
            this.gridLambda[row, col] = value;
            this.selectedCell = new Point(row, col);
            this.ShowSelectedCell();
            this.UpdateButtons();
        }

        private void ShowSelectedCell()
        {
            string change;
            bool selected = this.presenter.GetLambdaParameterId(this.selectedCell.X, this.selectedCell.Y) != null;
            this.txtOriginal.Text = selected ? this.presenter.GetLambdaOriginalValue(this.selectedCell.X, this.selectedCell.Y) : string.Empty;
            this.txtCurrent.Text = selected ? this.presenter.GetLambdaCurrentValue(this.selectedCell.X, this.selectedCell.Y) : string.Empty;
            this.txtNew.Text = this.lambdaChanges.TryGetValue(this.selectedCell, out change) ? change : string.Empty;
            this.UpdateButtons();
        }

        /// <summary>
        /// Lean raises the selected offset by the step chosen, Rich lowers it.
        /// </summary>
        private void Step(int direction)
        {
            string value;
            double number;
            if (this.selectedCell.X < 1 || this.selectedCell.Y < 1
                || (!this.lambdaChanges.TryGetValue(this.selectedCell, out value) && (value = this.presenter.GetLambdaCurrentValue(this.selectedCell.X, this.selectedCell.Y)) == null)
                || !double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return;
            }

            number += direction * (this.rbCoarse.Checked ? CoarseStep : FineStep);
            this.SetLambdaChange(this.selectedCell.X, this.selectedCell.Y, Math.Round(number, 3).ToString("0.###", CultureInfo.InvariantCulture));
        }

        private void TestView_Load(object sender, EventArgs e)
        {
            this.LoadUIPage?.Invoke();
        }

        private void GridLambda_MouseDown(object sender, MouseEventArgs e)
        {
            HitTestInfo hit = this.gridLambda.HitTest();
            this.selectedCell = new Point(hit.Row, hit.Column);
            this.ShowSelectedCell();
        }

        private void GridLambda_StartEdit(object sender, RowColEventArgs e)
        {
            e.Cancel = this.presenter.GetLambdaParameterId(e.Row, e.Col) == null;
        }

        private void GridLambda_AfterEdit(object sender, RowColEventArgs e)
        {
            this.SetLambdaChange(e.Row, e.Col, Convert.ToString(this.gridLambda[e.Row, e.Col], CultureInfo.InvariantCulture));
        }

        private void GridAdjustable_StartEdit(object sender, RowColEventArgs e)
        {
            e.Cancel = e.Col != NewColumn || this.presenter.GetAdjParameterId(e.Row) == null;
        }

        private void GridAdjustable_AfterEdit(object sender, RowColEventArgs e)
        {
            this.adjustableChanges[e.Row] = Convert.ToString(this.gridAdjustable[e.Row, e.Col], CultureInfo.InvariantCulture);
            this.UpdateButtons();
        }

        private void BtnApply_Click(object sender, EventArgs e)
        {
            this.ApplyChanges();
        }

        private void BtnClosedLoopLambda_Click(object sender, EventArgs e)
        {
            this.closedLoopLambdaButton_Click?.Invoke();
        }

        private void BtnRestore_Click(object sender, EventArgs e)
        {
            this.presenter.OnRestoreAllOriginalValuesBtnClick();
        }

        private void BtnLean_Click(object sender, EventArgs e)
        {
            this.Step(1);
        }

        private void BtnRich_Click(object sender, EventArgs e)
        {
            this.Step(-1);
        }

        /// <summary>
        /// Clear drops the change of the selected cell (or of the adjustable parameter's row);
        /// Restore Original Value makes its original value its change.
        /// </summary>
        private void ContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            bool restore = e.ClickedItem == this.miRestore;
            if (this.contextMenu.SourceControl == this.gridAdjustable)
            {
                int row = this.gridAdjustable.RowSel;
                if (this.presenter.GetAdjParameterId(row) != null && this.running)
                {
                    this.adjustableChanges.Remove(row);
                    this.gridAdjustable[row, NewColumn] = restore ? this.presenter.GetAdjParmOriginalValue(row) : null;
                    if (restore)
                    {
                        this.adjustableChanges[row] = this.presenter.GetAdjParmOriginalValue(row);
                    }
                }
            }
            else if (this.presenter.GetLambdaParameterId(this.selectedCell.X, this.selectedCell.Y) != null && this.running && !this.tableLocked)
            {
                this.lambdaChanges.Remove(this.selectedCell);
                this.gridLambda[this.selectedCell.X, this.selectedCell.Y] = this.presenter.GetLambdaCurrentValue(this.selectedCell.X, this.selectedCell.Y);
                if (restore)
                {
                    this.SetLambdaChange(this.selectedCell.X, this.selectedCell.Y, this.presenter.GetLambdaOriginalValue(this.selectedCell.X, this.selectedCell.Y));
                }
            }

            this.ShowSelectedCell();
        }
    }
}
