/*
 * Relays each host call to the presenter made in the constructor, through the Page overrides, the
 * IECMTestPageOperation2 members and the events below, and lets the presenter fill the grids
 * through the ITestView members. Every editable cell carries two values: Tag is the value the ECM
 * holds, set only through SetApplied, and Value is the text shown and edited. A cell counts as
 * edited while the two differ as text. Apply walks the edited cells and hands each one to the
 * presenter. A write counts as done only once the presenter has brought the cell's Tag up to its
 * new text, which ends the edit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.TorqueOverBoostOffsetTableTest;

namespace Torlalor.INSITE.TorqueOverBoostOffsetTableTest.View
{
    /// <summary>
    /// The test page of the torque-over-boost offset table test: status, monitor grid, adjustable
    /// parameters and the offset table (row 0 the intake manifold pressures, column 0 the supply
    /// gas methane percentages), with the selected cell's values, its coarse and fine lean and
    /// rich steps, Apply, the torque-over-boost button and Restore All Original Values. A value
    /// edited and not yet applied is yellow, one that is no number red (Apply then stays off). The
    /// host starts and stops the test; the page hands every host call to its presenter.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.TorqueOverBoostOffsetTableTestView.1")]
    [Guid("0E6C4A57-8F2B-4C19-A3D7-57B2E10C0572")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        /// <summary>
        /// Rich adds and lean subtracts these steps: an offset of 12 becomes 17 after Coarse Rich,
        /// and -3 becomes -4 after Fine Lean.
        /// </summary>
        private const int CoarseStep = 5;
        private const int FineStep = 1;

        private readonly ITestPresenter presenter;
        /// <summary>
        /// Values read when the page opened, keyed by adjustable row, for the Restore Original
        /// Value menu item.
        /// </summary>
        private readonly Dictionary<int, string> adjustableOriginals = new Dictionary<int, string>();
        /// <summary>
        /// Keyed by Point(column, row): X is the column and Y the row, the same order as
        /// dgvTable[col, row].
        /// </summary>
        private readonly Dictionary<Point, string> tableOriginals = new Dictionary<Point, string>();

        public TestView()
        {
            InitializeComponent();
            // Made after InitializeComponent, so every control exists before the presenter is
            // handed this view.
            presenter = new TestPresenter(this);
        }

        public event Func<bool> CanExitRequested;

        public event Func<bool> TestActiveRequested;

        public event Action OnStartTest;

        public event Action OnStopTest;

        public event Action LoadUIPage;

        public event Action UnloadUIPage;

        public event Action<ITestModel> SetModel;

        public event Action<string, IErrorDisplay, object> Initialize;

        public event Action torqueOverBoostButton_Click;

        #region Page

        protected override void SetHelper(object pUnkHelper)
        {
            // The helper the host passes is taken as the test's model and handed on to the
            // SetModel handlers.
            SetModel?.Invoke(GetDocument<ITestModel>(pUnkHelper));
        }

        /// <summary>
        /// The host's error display goes on as the JALNOTEC one the contract names.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            // A host display that already implements the JALNOTEC contract is used as is, any
            // other is wrapped, and null stays null.
            IErrorDisplay display = errorDisplay as IErrorDisplay ?? (errorDisplay == null ? null : new HostErrorDisplay(errorDisplay));
            Initialize?.Invoke(regKeyPath, display, Kernel);
        }

        protected override void StartTest()
        {
            OnStartTest?.Invoke();
        }

        protected override void StopTest()
        {
            OnStopTest?.Invoke();
        }

        protected override void UnLoad()
        {
            UnloadUIPage?.Invoke();
        }

        private void TestView_Load(object sender, EventArgs e)
        {
            LoadUIPage?.Invoke();
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // With no handler the host may exit. With several handlers, only the last handler's
            // result counts, as with any multicast Func.
            vbCanExit = CanExitRequested == null || CanExitRequested();
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            // With no handler the test is reported as not active.
            return TestActiveRequested != null && TestActiveRequested();
        }

        void IECMTestPageOperation2.StartTest()
        {
            // Both the explicit interface members and the overrides raise the same events, so
            // either path reaches the presenter.
            StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            StopTest();
        }

        #endregion

        #region ITestView

        /// <summary>
        /// Leaves the monitors and status readable but blocks every edit and every action button.
        /// </summary>
        public void OnAN_MNPENDisabled()
        {
            gbxAdjustable.Enabled = false;
            gbxTable.Enabled = false;
            btnApply.Enabled = false;
            btnTorqueOverBoost.Enabled = false;
            btnRestore.Enabled = false;
        }

        public void OnStopConfirm()
        {
            // Raises the same event as the host's own stop.
            OnStopTest?.Invoke();
        }

        public void UpdateStatusArea(string status)
        {
            rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader, string adjustableParametersHeader,
                                 string originalValueLabelText, string currentValueLabelText, string newValueLabelText,
                                 string applyButtonText, string torqueOverBoostButtonText, string restoreOriginalValuesButtonText, string coarseLabelText,
                                 string fineLabelText, string richLabelText, string leanLabelText, string supplyGasMethaneLabelText,
                                 string intakeManifoldText, string torqueOverBoostOffsetText, string ClearContextMenuText, string restoreOrgvalContextMenu)
        {
            gbxStatus.Text = statusHeader;
            gbxMonitors.Text = monitorsHeader;
            gbxAdjustable.Text = adjustableParametersHeader;
            lblOriginal.Text = originalValueLabelText;
            lblCurrent.Text = currentValueLabelText;
            lblNew.Text = newValueLabelText;
            btnApply.Text = applyButtonText;
            btnTorqueOverBoost.Text = torqueOverBoostButtonText;
            btnRestore.Text = restoreOriginalValuesButtonText;
            lblCoarse.Text = coarseLabelText;
            lblFine.Text = fineLabelText;
            // The coarse and fine buttons of one direction share one text.
            btnCoarseRich.Text = btnFineRich.Text = richLabelText;
            btnCoarseLean.Text = btnFineLean.Text = leanLabelText;
            lblSupplyGas.Text = supplyGasMethaneLabelText;
            lblIntakeManifold.Text = intakeManifoldText;
            gbxTable.Text = torqueOverBoostOffsetText;
            mnuClear.Text = ClearContextMenuText;
            mnuRestoreOriginal.Text = restoreOrgvalContextMenu;
        }

        public void SetTitle(string title)
        {
            Text = title;
            lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        public void PopulateMonitorGrid(int row, string displayName, string value, string unit)
        {
            // The row must already exist, so SetMonitorGridRowCount comes first; a higher index
            // makes Rows throw.
            dgvMonitors.Rows[row].SetValues(displayName, value, unit);
        }

        public void PopulateAdjustableParameterGrid(int row, string displayName, string value, string unit)
        {
            dgvAdjustable.Rows[row].SetValues(displayName, value, unit);
            // Only column 1 gets a Tag, so column 1 is the only adjustable column EditableCells
            // treats as editable.
            SetApplied(dgvAdjustable[1, row], value);
        }

        public void PopulateTorqueOverBoostOffsetTableGrid(int row, int col, string value)
        {
            // Replaces any unapplied edit of this cell with the ECM's value and clears its colour.
            SetApplied(dgvTable[col, row], value);
            // Refreshes the value labels only when the written cell is the one selected.
            if (dgvTable.CurrentCell == dgvTable[col, row])
            {
                ShowCell();
            }
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            dgvMonitors[1, row].Value = value;
        }

        public void SetTorqueOverBoostButtonText(string text)
        {
            btnTorqueOverBoost.Text = text;
        }

        public bool ApplyButtonState()
        {
            double number;
            // With no editable cells at all, All gives true. Parsing follows the current culture,
            // so in a comma-decimal culture "1,5" passes and "1.5" may not.
            return EditableCells().All(cell => double.TryParse(Convert.ToString(cell.Value, CultureInfo.CurrentCulture), NumberStyles.Float, CultureInfo.CurrentCulture, out number));
        }

        public void ClearChanges()
        {
            foreach (DataGridViewCell cell in EditableCells())
            {
                // Each cell goes back to its Tag, which drops every edit and every yellow or red
                // colour.
                SetApplied(cell, (string)cell.Tag);
            }
            ShowCell();
        }

        public void PopulateAdjParamValues(int row, string originalVal)
        {
            adjustableOriginals[row] = originalVal;
        }

        public void PopulateTorqueParamValues(int row, int col, string originalVal)
        {
            // A later call for the same cell replaces the earlier original.
            tableOriginals[new Point(col, row)] = originalVal;
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            dgvMonitors.RowCount = rowCount;
        }

        public void SetAdjustableParameterGridRowCount(int rowCount)
        {
            dgvAdjustable.RowCount = rowCount;
        }

        public void SetTorqueOverBoostOffsetTableGridRowCount(int rowCount)
        {
            dgvTable.RowCount = rowCount;
            if (rowCount > 0)
            {
                // Row 0 holds the intake manifold pressures; bold sets it apart from the offsets.
                dgvTable.Rows[0].DefaultCellStyle.Font = new Font(dgvTable.Font, FontStyle.Bold);
            }
        }

        public void ShowToolTip(string text, int row, int col)
        {
            dgvTable[col, row].ToolTipText = text;
        }

        #endregion

        /// <summary>
        /// The cells that hold a value the ECM gave (the ones a value can be edited in).
        /// </summary>
        private IEnumerable<DataGridViewCell> EditableCells()
        {
            // The adjustable cells come first, which makes Apply write them before the table. The
            // Tag filter drops cells no Populate call has filled, such as adjustable names and
            // units.
            return dgvAdjustable.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[1])
                .Concat(dgvTable.Rows.Cast<DataGridViewRow>().SelectMany(row => row.Cells.Cast<DataGridViewCell>()))
                .Where(cell => cell.Tag != null);
        }

        private static bool IsChanged(DataGridViewCell cell)
        {
            // Compares text, not numbers, so "5.0" against a Tag of "5" counts as edited.
            return cell.Tag != null && Convert.ToString(cell.Value, CultureInfo.CurrentCulture) != (string)cell.Tag;
        }

        /// <summary>
        /// The cell shows the value the ECM holds.
        /// </summary>
        private void SetApplied(DataGridViewCell cell, string value)
        {
            // Tag is set before Value, so a CellValueChanged raised by the Value change already
            // sees the two equal.
            cell.Tag = value;
            cell.Value = value;
            cell.Style.BackColor = Color.Empty;
        }

        /// <summary>
        /// A value edited: yellow, red when it is no number; Apply is on while every value is a
        /// number.
        /// </summary>
        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report an index of -1.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            DataGridViewCell cell = ((DataGridView)sender)[e.ColumnIndex, e.RowIndex];
            double number;
            bool valid = double.TryParse(Convert.ToString(cell.Value, CultureInfo.CurrentCulture), NumberStyles.Float, CultureInfo.CurrentCulture, out number);
            // An unedited cell stays uncoloured even if its text is not a number. An edited cell
            // is yellow when it parses and red when it does not.
            cell.Style.BackColor = !IsChanged(cell) ? Color.Empty : valid ? Color.Yellow : Color.Red;
            // One red cell anywhere keeps Apply off.
            btnApply.Enabled = ApplyButtonState();
            if (sender == dgvTable && cell == dgvTable.CurrentCell)
            {
                ShowCell();
            }
        }

        /// <summary>
        /// The selected table cell's original, current and new value.
        /// </summary>
        private void ShowCell()
        {
            DataGridViewCell cell = dgvTable.CurrentCell;
            // Cells without a Tag were never filled, so the labels go blank for them.
            bool known = cell != null && cell.Tag != null;
            // The original and current values come from the presenter. The new value is the cell's
            // own text.
            lblOriginalValue.Text = known ? presenter.GetTorqueOverBoostOriginalValue(cell.RowIndex, cell.ColumnIndex) : string.Empty;
            lblCurrentValue.Text = known ? presenter.GetTorqueOverBoostCurrentValue(cell.RowIndex, cell.ColumnIndex) : string.Empty;
            lblNewValue.Text = known ? Convert.ToString(cell.Value, CultureInfo.CurrentCulture) : string.Empty;
        }

        private void DgvTable_CurrentCellChanged(object sender, EventArgs e)
        {
            ShowCell();
        }

        /// <summary>
        /// A step of the selected offset (not a pressure or methane percentage): richer up, leaner
        /// down.
        /// </summary>
        private void Step(int step)
        {
            DataGridViewCell cell = dgvTable.CurrentCell;
            double value;
            // Row 0 and column 0 are the axes, so they never step. A cell whose text is no number
            // is left as it is.
            if (cell == null || cell.Tag == null || cell.RowIndex == 0 || cell.ColumnIndex == 0
                || !double.TryParse(Convert.ToString(cell.Value, CultureInfo.CurrentCulture), NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                return;
            }
            // The result is written back as text, so until it is applied it differs from Tag like
            // a typed edit.
            cell.Value = (value + step).ToString(CultureInfo.CurrentCulture);
        }

        private void BtnCoarseRich_Click(object sender, EventArgs e)
        {
            Step(CoarseStep);
        }

        private void BtnCoarseLean_Click(object sender, EventArgs e)
        {
            Step(-CoarseStep);
        }

        private void BtnFineRich_Click(object sender, EventArgs e)
        {
            Step(FineStep);
        }

        private void BtnFineLean_Click(object sender, EventArgs e)
        {
            Step(-FineStep);
        }

        /// <summary>
        /// Writes each edited value, the adjustable parameters first; the first the ECM does not
        /// take ends it (that cell stays edited).
        /// </summary>
        private void BtnApply_Click(object sender, EventArgs e)
        {
            // EndEdit commits text still in an open editor, so it is counted and written.
            dgvAdjustable.EndEdit();
            dgvTable.EndEdit();
            // Any non-number blocks the whole Apply before anything is written.
            if (!ApplyButtonState())
            {
                return;
            }

            // ToList fixes the set of edited cells before the first write, so cells the writes
            // change do not alter the set being walked.
            foreach (DataGridViewCell cell in EditableCells().Where(IsChanged).ToList())
            {
                string value = Convert.ToString(cell.Value, CultureInfo.CurrentCulture);
                if (cell.DataGridView == dgvAdjustable)
                {
                    presenter.WriteAdjustableParm(cell.RowIndex, value);
                }
                else
                {
                    presenter.WriteParameter(cell.RowIndex, cell.ColumnIndex, value);
                }

                // A cell still differing from its Tag after its write was not taken. The cells
                // after it stay unwritten and keep their edits.
                if (IsChanged(cell))
                {
                    return;
                }
            }
        }

        private void BtnTorqueOverBoost_Click(object sender, EventArgs e)
        {
            torqueOverBoostButton_Click?.Invoke();
        }

        private void BtnRestore_Click(object sender, EventArgs e)
        {
            presenter.OnRestoreAllOriginalValuesBtnClick();
        }

        /// <summary>
        /// Clear: the selected cell back to the value the ECM holds; Restore Original Value: to
        /// the value read when the page opened.
        /// </summary>
        private void MnuCell_Click(object sender, EventArgs e)
        {
            // SourceControl is the grid the menu opened on. A right-click on anything else, or
            // with no current cell, does nothing.
            DataGridView grid = cmsCell.SourceControl as DataGridView;
            DataGridViewCell cell = grid == null ? null : grid.CurrentCell;
            if (cell == null || cell.Tag == null)
            {
                return;
            }

            // Restore Original Value changes nothing when no original was recorded for that cell.
            string original;
            if (sender == mnuClear)
            {
                // Becomes an edit-free cell again: Value equals Tag, so its colour clears.
                cell.Value = cell.Tag;
            }
            else if (grid == dgvAdjustable ? adjustableOriginals.TryGetValue(cell.RowIndex, out original)
                                           : tableOriginals.TryGetValue(new Point(cell.ColumnIndex, cell.RowIndex), out original))
            {
                cell.Value = original;
            }
        }

        /// <summary>
        /// The host's error display (the INSITE one, which the JALNOTEC one only names again).
        /// </summary>
        private sealed class HostErrorDisplay : IErrorDisplay
        {
            /// <summary>
            /// The INSITE display that every call is forwarded to unchanged.
            /// </summary>
            private readonly Torlalor.INSITE.CNL.Errors.IErrorDisplay display;

            public HostErrorDisplay(Torlalor.INSITE.CNL.Errors.IErrorDisplay display)
            {
                this.display = display;
            }

            public void Show(string message, string title)
            {
                display.Show(message, title);
            }

            public void ShowError(object error)
            {
                display.ShowError(error);
            }

            public void Clear()
            {
                display.Clear();
            }
        }
    }
}
