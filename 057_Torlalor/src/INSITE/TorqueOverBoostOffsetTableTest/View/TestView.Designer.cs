using System.Drawing;
using System.Windows.Forms;

namespace Torlalor.INSITE.TorqueOverBoostOffsetTableTest.View
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxMonitors;
        private DataGridView dgvMonitors;
        private GroupBox gbxAdjustable;
        private DataGridView dgvAdjustable;
        private GroupBox gbxTable;
        private Label lblIntakeManifold;
        private Label lblSupplyGas;
        private DataGridView dgvTable;
        private Label lblOriginal;
        private Label lblOriginalValue;
        private Label lblCurrent;
        private Label lblCurrentValue;
        private Label lblNew;
        private Label lblNewValue;
        private Label lblCoarse;
        private Button btnCoarseRich;
        private Button btnCoarseLean;
        private Label lblFine;
        private Button btnFineRich;
        private Button btnFineLean;
        private Button btnApply;
        private Button btnTorqueOverBoost;
        private Button btnRestore;
        private ContextMenuStrip cmsCell;
        private ToolStripMenuItem mnuClear;
        private ToolStripMenuItem mnuRestoreOriginal;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static DataGridView NewGrid(string name, Point location, Size size, int columns, bool editable)
        {
            var grid = new DataGridView
            {
                Name = name,
                Location = location,
                Size = size,
                ColumnCount = columns,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                ColumnHeadersVisible = false,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.CellSelect,
                ReadOnly = !editable,
                ShowCellToolTips = true,
                BackgroundColor = SystemColors.Window
            };
            return grid;
        }

        private static Label NewLabel(Point location, int width)
        {
            return new Label { Location = location, Size = new Size(width, 20) };
        }

        private static Button NewButton(Point location, int width, System.EventHandler click)
        {
            var button = new Button { Location = location, Size = new Size(width, 26) };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Creates and lays out the page's controls; their texts come from the presenter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = NewLabel(new Point(8, 8), 744);
            this.lblTitle.Size = new Size(744, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle = NewLabel(new Point(8, 34), 744);

            // status
            this.rtbStatus = new RichTextBox { Location = new Point(8, 18), Size = new Size(344, 58), ReadOnly = true, BackColor = SystemColors.Window };
            this.gbxStatus = new GroupBox { Location = new Point(8, 58), Size = new Size(360, 84) };
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // monitors: name, value, unit
            this.dgvMonitors = NewGrid("dgvMonitors", new Point(8, 18), new Size(368, 112), 3, false);
            this.dgvMonitors.Columns[0].Width = 220;
            this.gbxMonitors = new GroupBox { Location = new Point(376, 58), Size = new Size(384, 138) };
            this.gbxMonitors.Controls.Add(this.dgvMonitors);

            // adjustable parameters: name, value (edited), unit
            this.dgvAdjustable = NewGrid("dgvAdjustable", new Point(8, 18), new Size(344, 92), 3, true);
            this.dgvAdjustable.Columns[0].Width = 200;
            this.dgvAdjustable.Columns[0].ReadOnly = true;
            this.dgvAdjustable.Columns[2].ReadOnly = true;
            this.dgvAdjustable.CellValueChanged += this.Grid_CellValueChanged;
            this.gbxAdjustable = new GroupBox { Location = new Point(8, 146), Size = new Size(360, 118) };
            this.gbxAdjustable.Controls.Add(this.dgvAdjustable);

            // the offset table: row 0 the pressures, column 0 the methane percentages
            this.lblIntakeManifold = NewLabel(new Point(100, 18), 400);
            this.lblSupplyGas = NewLabel(new Point(8, 18), 90);
            this.dgvTable = NewGrid("dgvTable", new Point(8, 40), new Size(736, 74), 9, true);
            foreach (DataGridViewColumn column in this.dgvTable.Columns)
            {
                column.Width = 80;
            }
            this.dgvTable.CellValueChanged += this.Grid_CellValueChanged;
            this.dgvTable.CurrentCellChanged += this.DgvTable_CurrentCellChanged;
            this.lblOriginal = NewLabel(new Point(8, 122), 100);
            this.lblOriginalValue = NewLabel(new Point(110, 122), 60);
            this.lblCurrent = NewLabel(new Point(8, 144), 100);
            this.lblCurrentValue = NewLabel(new Point(110, 144), 60);
            this.lblNew = NewLabel(new Point(8, 166), 100);
            this.lblNewValue = NewLabel(new Point(110, 166), 60);
            this.lblCoarse = NewLabel(new Point(200, 124), 60);
            this.btnCoarseRich = NewButton(new Point(262, 120), 70, this.BtnCoarseRich_Click);
            this.btnCoarseLean = NewButton(new Point(336, 120), 70, this.BtnCoarseLean_Click);
            this.lblFine = NewLabel(new Point(200, 156), 60);
            this.btnFineRich = NewButton(new Point(262, 152), 70, this.BtnFineRich_Click);
            this.btnFineLean = NewButton(new Point(336, 152), 70, this.BtnFineLean_Click);
            this.btnFineLean.Name = "btnFineLean";
            this.gbxTable = new GroupBox { Location = new Point(8, 268), Size = new Size(752, 196) };
            this.gbxTable.Controls.AddRange(new Control[]
            {
                this.lblIntakeManifold, this.lblSupplyGas, this.dgvTable, this.lblOriginal, this.lblOriginalValue,
                this.lblCurrent, this.lblCurrentValue, this.lblNew, this.lblNewValue, this.lblCoarse,
                this.btnCoarseRich, this.btnCoarseLean, this.lblFine, this.btnFineRich, this.btnFineLean
            });

            // the cells' context menu
            this.mnuClear = new ToolStripMenuItem();
            this.mnuClear.Click += this.MnuCell_Click;
            this.mnuRestoreOriginal = new ToolStripMenuItem();
            this.mnuRestoreOriginal.Click += this.MnuCell_Click;
            this.cmsCell = new ContextMenuStrip(this.components);
            this.cmsCell.Items.AddRange(new ToolStripItem[] { this.mnuClear, this.mnuRestoreOriginal });
            this.dgvAdjustable.ContextMenuStrip = this.cmsCell;
            this.dgvTable.ContextMenuStrip = this.cmsCell;

            // buttons
            this.btnApply = NewButton(new Point(376, 206), 120, this.BtnApply_Click);
            this.btnTorqueOverBoost = NewButton(new Point(500, 206), 260, this.BtnTorqueOverBoost_Click);
            this.btnRestore = NewButton(new Point(376, 236), 200, this.BtnRestore_Click);

            // TestView
            this.ClientSize = new Size(768, 472);
            this.Controls.AddRange(new Control[]
            {
                this.lblTitle, this.lblSubtitle, this.gbxStatus, this.gbxMonitors, this.gbxAdjustable, this.gbxTable,
                this.btnApply, this.btnTorqueOverBoost, this.btnRestore
            });
            this.Load += new System.EventHandler(this.TestView_Load);
        }
    }
}
