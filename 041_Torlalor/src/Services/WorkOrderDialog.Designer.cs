namespace Services
{
    using System.Drawing;
    using System.Windows.Forms;

    public partial class WorkOrderDialog
    {
        private Label lblWorkOrders;
        private ListBox lstWorkOrders;
        private Label lblImages;
        private ListBox lstImages;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// The work orders at the left, the images of the one chosen at the right, OK and Cancel
        /// below.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblWorkOrders = new Label();
            this.lstWorkOrders = new ListBox();
            this.lblImages = new Label();
            this.lstImages = new ListBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lblWorkOrders.Location = new Point(8, 8);
            this.lblWorkOrders.Size = new Size(300, 20);
            this.lstWorkOrders.Location = new Point(8, 32);
            this.lstWorkOrders.Size = new Size(300, 200);
            this.lstWorkOrders.SelectedIndexChanged += new System.EventHandler(this.lstWorkOrders_SelectedIndexChanged);
            this.lblImages.Location = new Point(316, 8);
            this.lblImages.Size = new Size(300, 20);
            this.lstImages.Location = new Point(316, 32);
            this.lstImages.Size = new Size(300, 200);
            this.lstImages.SelectedIndexChanged += new System.EventHandler(this.lstImages_SelectedIndexChanged);

            this.btnOk.Location = new Point(408, 244);
            this.btnOk.Size = new Size(100, 28);
            this.btnOk.Enabled = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(516, 244);
            this.btnCancel.Size = new Size(100, 28);
            this.btnCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(624, 280);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Controls.Add(this.lblWorkOrders);
            this.Controls.Add(this.lstWorkOrders);
            this.Controls.Add(this.lblImages);
            this.Controls.Add(this.lstImages);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.ResumeLayout(false);
        }
    }
}
