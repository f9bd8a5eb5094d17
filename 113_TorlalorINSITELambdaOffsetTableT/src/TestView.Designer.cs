using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxMonitors;
        private C1FlexGrid gridMonitors;
        private GroupBox gbxAdjustable;
        private C1FlexGrid gridAdjustable;
        private GroupBox gbxLambda;
        private Label lblSupplyGas;
        private Label lblIntake;
        private C1FlexGrid gridLambda;
        private Label lblOriginal;
        private TextBox txtOriginal;
        private Label lblCurrent;
        private TextBox txtCurrent;
        private Label lblNew;
        private TextBox txtNew;
        private RadioButton rbCoarse;
        private RadioButton rbFine;
        private Button btnLean;
        private Button btnRich;
        private Button btnApply;
        private Button btnClosedLoopLambda;
        private Button btnRestore;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem miClear;
        private ToolStripMenuItem miRestore;
        private ToolTip toolTip;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set when the page loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1FlexGrid();
            this.gbxAdjustable = new GroupBox();
            this.gridAdjustable = new C1FlexGrid();
            this.gbxLambda = new GroupBox();
            this.lblSupplyGas = new Label();
            this.lblIntake = new Label();
            this.gridLambda = new C1FlexGrid();
            this.lblOriginal = new Label();
            this.txtOriginal = new TextBox();
            this.lblCurrent = new Label();
            this.txtCurrent = new TextBox();
            this.lblNew = new Label();
            this.txtNew = new TextBox();
            this.rbCoarse = new RadioButton();
            this.rbFine = new RadioButton();
            this.btnLean = new Button();
            this.btnRich = new Button();
            this.btnApply = new Button();
            this.btnClosedLoopLambda = new Button();
            this.btnRestore = new Button();
            this.contextMenu = new ContextMenuStrip(this.components);
            this.miClear = new ToolStripMenuItem();
            this.miRestore = new ToolStripMenuItem();
            this.toolTip = new ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.gridAdjustable).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.gridLambda).BeginInit();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            // title and subtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(744, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 34);
            this.lblSubtitle.Size = new Size(744, 20);

            // gbxStatus
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(352, 52);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 58);
            this.gbxStatus.Size = new Size(368, 80);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxMonitors: name, value, unit
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(352, 112);
            this.gridMonitors.Rows.Fixed = 0;
            this.gridMonitors.Rows.Count = 0;
            this.gridMonitors.Cols.Fixed = 0;
            this.gridMonitors.Cols.Count = TestConstants.UnitsColumnIndex + 1;
            this.gridMonitors.Cols[TestConstants.NameColumnIndex].Width = 200;
            this.gridMonitors.Cols[TestConstants.ValueColumnIndex].Width = 80;
            this.gridMonitors.Cols[TestConstants.UnitsColumnIndex].Width = 60;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 142);
            this.gbxMonitors.Size = new Size(368, 140);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // gbxAdjustable: name, original, current, new (edited), unit under a header row
            this.gridAdjustable.Location = new Point(8, 20);
            this.gridAdjustable.Size = new Size(352, 96);
            this.gridAdjustable.Rows.Fixed = 1;
            this.gridAdjustable.Rows.Count = 1;
            this.gridAdjustable.Cols.Fixed = 0;
            this.gridAdjustable.Cols.Count = UnitColumn + 1;
            this.gridAdjustable.Cols[TestConstants.NameColumnIndex].Width = 130;
            this.gridAdjustable.Cols[OriginalColumn].Width = 55;
            this.gridAdjustable.Cols[CurrentColumn].Width = 55;
            this.gridAdjustable.Cols[NewColumn].Width = 55;
            this.gridAdjustable.Cols[UnitColumn].Width = 40;
            this.gridAdjustable.ContextMenuStrip = this.contextMenu;
            this.gridAdjustable.StartEdit += new RowColEventHandler(this.GridAdjustable_StartEdit);
            this.gridAdjustable.AfterEdit += new RowColEventHandler(this.GridAdjustable_AfterEdit);
            this.gbxAdjustable.Location = new Point(8, 286);
            this.gbxAdjustable.Size = new Size(368, 124);
            this.gbxAdjustable.Controls.Add(this.gridAdjustable);

            // gbxLambda: the table (row 0 the methane points, column 0 the pressure points) and
            // the selected cell's values and steps
            this.lblSupplyGas.Location = new Point(96, 18);
            this.lblSupplyGas.Size = new Size(260, 18);
            this.lblIntake.Location = new Point(8, 40);
            this.lblIntake.Size = new Size(84, 40);
            this.gridLambda.Location = new Point(8, 84);
            this.gridLambda.Size = new Size(352, 200);
            this.gridLambda.Rows.Fixed = 0;
            this.gridLambda.Rows.Count = 0;
            this.gridLambda.Cols.Fixed = 0;
            this.gridLambda.Cols.Count = 3;
            this.gridLambda.Cols[0].Width = 110;
            this.gridLambda.Cols[1].Width = 110;
            this.gridLambda.Cols[2].Width = 110;
            this.gridLambda.ContextMenuStrip = this.contextMenu;
            this.gridLambda.MouseDown += new MouseEventHandler(this.GridLambda_MouseDown);
            this.gridLambda.StartEdit += new RowColEventHandler(this.GridLambda_StartEdit);
            this.gridLambda.AfterEdit += new RowColEventHandler(this.GridLambda_AfterEdit);
            this.lblOriginal.Location = new Point(8, 292);
            this.lblOriginal.Size = new Size(110, 18);
            this.txtOriginal.Location = new Point(8, 312);
            this.txtOriginal.Size = new Size(100, 20);
            this.txtOriginal.ReadOnly = true;
            this.lblCurrent.Location = new Point(126, 292);
            this.lblCurrent.Size = new Size(110, 18);
            this.txtCurrent.Location = new Point(126, 312);
            this.txtCurrent.Size = new Size(100, 20);
            this.txtCurrent.ReadOnly = true;
            this.lblNew.Location = new Point(244, 292);
            this.lblNew.Size = new Size(110, 18);
            this.txtNew.Location = new Point(244, 312);
            this.txtNew.Size = new Size(100, 20);
            this.txtNew.ReadOnly = true;
            this.rbCoarse.Location = new Point(8, 342);
            this.rbCoarse.Size = new Size(80, 20);
            this.rbCoarse.Checked = true;
            this.rbFine.Location = new Point(92, 342);
            this.rbFine.Size = new Size(80, 20);
            this.btnLean.Location = new Point(180, 340);
            this.btnLean.Size = new Size(80, 24);
            this.btnLean.Click += new System.EventHandler(this.BtnLean_Click);
            this.btnRich.Location = new Point(268, 340);
            this.btnRich.Size = new Size(80, 24);
            this.btnRich.Click += new System.EventHandler(this.BtnRich_Click);
            this.gbxLambda.Location = new Point(384, 58);
            this.gbxLambda.Size = new Size(368, 374);
            this.gbxLambda.Controls.AddRange(new Control[]
            {
                this.lblSupplyGas, this.lblIntake, this.gridLambda, this.lblOriginal, this.txtOriginal, this.lblCurrent, this.txtCurrent,
                this.lblNew, this.txtNew, this.rbCoarse, this.rbFine, this.btnLean, this.btnRich
            });

            // buttons
            this.btnApply.Location = new Point(8, 420);
            this.btnApply.Size = new Size(80, 26);
            this.btnApply.Click += new System.EventHandler(this.BtnApply_Click);
            this.btnClosedLoopLambda.Location = new Point(96, 420);
            this.btnClosedLoopLambda.Size = new Size(170, 26);
            this.btnClosedLoopLambda.Click += new System.EventHandler(this.BtnClosedLoopLambda_Click);
            this.btnRestore.Location = new Point(384, 440);
            this.btnRestore.Size = new Size(200, 26);
            this.btnRestore.Click += new System.EventHandler(this.BtnRestore_Click);

            // contextMenu: clear a change, or make the original value the change
            this.contextMenu.Items.AddRange(new ToolStripItem[] { this.miClear, this.miRestore });
            this.contextMenu.ItemClicked += new ToolStripItemClickedEventHandler(this.ContextMenu_ItemClicked);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.AddRange(new Control[]
            {
                this.lblTitle, this.lblSubtitle, this.gbxStatus, this.gbxMonitors, this.gbxAdjustable, this.gbxLambda,
                this.btnApply, this.btnClosedLoopLambda, this.btnRestore
            });

            // TestView
            this.ClientSize = new Size(760, 476);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.TestView_Load);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gridAdjustable).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gridLambda).EndInit();
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
