using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.Insite.AddIns.FeaturesAndParameters.View
{
    public partial class FeaturesAndParametersView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private C1FlexGrid gridFnP;
        private Label lblStatus;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set when the model is given.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.gridFnP = new C1FlexGrid();
            this.lblStatus = new Label();
            ((System.ComponentModel.ISupportInitialize)this.gridFnP).BeginInit();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            // title
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);

            // gridFnP: the tree of modules, features, sub-features and parameters (row 0 the
            // header); only the value column is edited
            this.gridFnP.Location = new Point(8, 40);
            this.gridFnP.Size = new Size(624, 380);
            this.gridFnP.Rows.Count = 1;
            this.gridFnP.Rows.Fixed = 1;
            this.gridFnP.Cols.Count = 6;
            this.gridFnP.Cols.Fixed = 0;
            this.gridFnP.Cols[0].Width = 220;
            this.gridFnP.Cols[1].Width = 90;
            this.gridFnP.Cols[2].Width = 60;
            this.gridFnP.Cols[3].Width = 80;
            this.gridFnP.Cols[4].Width = 80;
            this.gridFnP.Cols[5].Width = 80;
            this.gridFnP.AllowEditing = true;
            this.gridFnP.Cols[0].AllowEditing = false;
            this.gridFnP.Cols[2].AllowEditing = false;
            this.gridFnP.Cols[3].AllowEditing = false;
            this.gridFnP.Cols[4].AllowEditing = false;
            this.gridFnP.Cols[5].AllowEditing = false;

            // status line
            this.lblStatus.Location = new Point(8, 428);
            this.lblStatus.Size = new Size(624, 40);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.gridFnP);
            this.pnlParent.Controls.Add(this.lblStatus);

            // FeaturesAndParametersView
            this.ClientSize = new Size(640, 476);
            this.Controls.Add(this.pnlParent);
            ((System.ComponentModel.ISupportInitialize)this.gridFnP).EndInit();
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
