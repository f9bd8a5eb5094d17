using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    public partial class FeatureView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxInstructions;
        private Label lblInstructions;
        private C1.Win.C1FlexGrid.C1FlexGrid gridBank1;
        private C1.Win.C1FlexGrid.C1FlexGrid gridBank2;
        private Label lblStatus;
        private Button btnShow;
        private Button btnImport;
        private Button btnApply;
        private Button btnPrint;
        private Button btnHelp;
        private ToolTip toolTip;

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set when the page loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxInstructions = new GroupBox();
            this.lblInstructions = new Label();
            this.gridBank1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gridBank2 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lblStatus = new Label();
            this.btnShow = new Button();
            this.btnImport = new Button();
            this.btnApply = new Button();
            this.btnPrint = new Button();
            this.btnHelp = new Button();
            this.toolTip = new ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)this.gridBank1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.gridBank2).BeginInit();
            this.pnlParent.SuspendLayout();
            this.gbxInstructions.SuspendLayout();
            this.SuspendLayout();

            // title and subtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(624, 24);

            // gbxInstructions
            this.lblInstructions.Location = new Point(8, 20);
            this.lblInstructions.Size = new Size(608, 48);
            this.gbxInstructions.Location = new Point(8, 64);
            this.gbxInstructions.Size = new Size(624, 76);
            this.gbxInstructions.Controls.Add(this.lblInstructions);

            // the grids, one a bank: a header row, then a row an injector (injector, current
            // barcode, new barcode, status); only the new barcode can be edited
            this.gridBank1.Name = "gridBank1";
            InitializeGrid(this.gridBank1, new Point(8, 148));
            this.gridBank2.Name = "gridBank2";
            InitializeGrid(this.gridBank2, new Point(8, 296));

            // the status line
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Location = new Point(8, 444);
            this.lblStatus.Size = new Size(624, 36);

            // the buttons
            this.btnShow.Location = new Point(8, 484);
            this.btnShow.Size = new Size(100, 28);
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            this.btnImport.Location = new Point(116, 484);
            this.btnImport.Size = new Size(100, 28);
            this.btnImport.Enabled = false;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            this.btnApply.Location = new Point(224, 484);
            this.btnApply.Size = new Size(100, 28);
            this.btnApply.Enabled = false;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            this.btnPrint.Location = new Point(332, 484);
            this.btnPrint.Size = new Size(100, 28);
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            this.btnHelp.Location = new Point(532, 484);
            this.btnHelp.Size = new Size(100, 28);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.OnLoadUIPage += new System.EventHandler(this.pnlParent_OnLoadUIPage);
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxInstructions);
            this.pnlParent.Controls.Add(this.gridBank1);
            this.pnlParent.Controls.Add(this.gridBank2);
            this.pnlParent.Controls.Add(this.lblStatus);
            this.pnlParent.Controls.Add(this.btnShow);
            this.pnlParent.Controls.Add(this.btnImport);
            this.pnlParent.Controls.Add(this.btnApply);
            this.pnlParent.Controls.Add(this.btnPrint);
            this.pnlParent.Controls.Add(this.btnHelp);

            // FeatureView
            this.ClientSize = new Size(640, 520);
            this.Controls.Add(this.pnlParent);
            ((System.ComponentModel.ISupportInitialize)this.gridBank1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gridBank2).EndInit();
            this.gbxInstructions.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void InitializeGrid(C1.Win.C1FlexGrid.C1FlexGrid grid, Point location)
        {
            grid.Location = location;
            grid.Size = new Size(624, 140);
            grid.Rows.Count = 1;
            grid.Cols.Count = StatusColumn + 1;
            grid.Cols.Fixed = 1;
            grid.Cols[InjectorColumn].Width = 200;
            grid.Cols[CurrentBarcodeColumn].Width = 150;
            grid.Cols[NewBarcodeColumn].Width = 150;
            grid.Cols[StatusColumn].Width = 100;
            grid.ExtendLastCol = true;
            grid.AllowEditing = true;
            grid.Cols[CurrentBarcodeColumn].AllowEditing = false;
            grid.Cols[StatusColumn].AllowEditing = false;
            grid.KeyPressEdit += new C1.Win.C1FlexGrid.KeyPressEditEventHandler(this.grid_KeyPressEdit);
            grid.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.grid_ValidateEdit);
            grid.ChangeEdit += new System.EventHandler(this.grid_ChangeEdit);
        }
    }
}
