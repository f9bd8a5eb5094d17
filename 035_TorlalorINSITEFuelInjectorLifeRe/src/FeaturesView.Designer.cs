using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.FuelInjectorLifeReset
{
    public partial class FeaturesView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblInstructions;
        private C1FlexGrid gridInjectors;
        private Label lblEngineUtilization;
        private TextBox txtEngineUtilization;
        private Label lblFaultCodeType;
        private ComboBox cboFaultCodeType;
        private Button btnApply;
        private Button btnSendToECM;
        private Label lblStatus;

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set when the page loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblInstructions = new Label();
            this.gridInjectors = new C1FlexGrid();
            this.lblEngineUtilization = new Label();
            this.txtEngineUtilization = new TextBox();
            this.lblFaultCodeType = new Label();
            this.cboFaultCodeType = new ComboBox();
            this.btnApply = new Button();
            this.btnSendToECM = new Button();
            this.lblStatus = new Label();
            this.pnlParent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.gridInjectors).BeginInit();
            this.SuspendLayout();

            // title and instructions
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblInstructions.Location = new Point(8, 36);
            this.lblInstructions.Size = new Size(624, 40);

            // gridInjectors: a heading row, then a row an injector (injector, runtime, life
            // remaining, status); the runtime and life remaining are edited in place.
            this.gridInjectors.Name = "gridInjectors";
            this.gridInjectors.Location = new Point(8, 84);
            this.gridInjectors.Size = new Size(624, 180);
            this.gridInjectors.Rows.Count = 1;
            this.gridInjectors.Cols.Count = FeaturesConstants.StatusColumn + 1;
            this.gridInjectors.Cols.Fixed = 1;
            this.gridInjectors.Cols[FeaturesConstants.InjectorColumn].Width = 150;
            this.gridInjectors.Cols[FeaturesConstants.RuntimeColumn].Width = 150;
            this.gridInjectors.Cols[FeaturesConstants.LifeRemainingColumn].Width = 150;
            this.gridInjectors.ExtendLastCol = true;
            this.gridInjectors.AllowEditing = true;
            this.gridInjectors.Cols[FeaturesConstants.StatusColumn].AllowEditing = false;
            this.gridInjectors.KeyPressEdit += new KeyPressEditEventHandler(this.gridInjectors_KeyPressEdit);
            this.gridInjectors.ValidateEdit += new ValidateEditEventHandler(this.gridInjectors_ValidateEdit);

            // the settings
            this.lblEngineUtilization.Location = new Point(8, 276);
            this.lblEngineUtilization.Size = new Size(200, 20);
            this.txtEngineUtilization.Name = "txtEngineUtilization";
            this.txtEngineUtilization.Location = new Point(212, 274);
            this.txtEngineUtilization.Size = new Size(100, 20);
            this.txtEngineUtilization.KeyPress += new KeyPressEventHandler(this.txtEngineUtilization_KeyPress);
            this.lblFaultCodeType.Location = new Point(8, 304);
            this.lblFaultCodeType.Size = new Size(200, 20);
            this.cboFaultCodeType.Name = "cboFaultCodeType";
            this.cboFaultCodeType.Location = new Point(212, 302);
            this.cboFaultCodeType.Size = new Size(160, 21);
            this.cboFaultCodeType.DropDownStyle = ComboBoxStyle.DropDownList;

            // the buttons and the status line
            this.btnApply.Location = new Point(8, 336);
            this.btnApply.Size = new Size(100, 28);
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            this.btnSendToECM.Location = new Point(116, 336);
            this.btnSendToECM.Size = new Size(100, 28);
            this.btnSendToECM.Click += new System.EventHandler(this.btnSendToECM_Click);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Location = new Point(8, 372);
            this.lblStatus.Size = new Size(624, 40);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblInstructions);
            this.pnlParent.Controls.Add(this.gridInjectors);
            this.pnlParent.Controls.Add(this.lblEngineUtilization);
            this.pnlParent.Controls.Add(this.txtEngineUtilization);
            this.pnlParent.Controls.Add(this.lblFaultCodeType);
            this.pnlParent.Controls.Add(this.cboFaultCodeType);
            this.pnlParent.Controls.Add(this.btnApply);
            this.pnlParent.Controls.Add(this.btnSendToECM);
            this.pnlParent.Controls.Add(this.lblStatus);

            // FeaturesView
            this.ClientSize = new Size(640, 420);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.FeaturesView_Load);
            ((System.ComponentModel.ISupportInitialize)this.gridInjectors).EndInit();
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
