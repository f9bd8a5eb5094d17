using System.Windows.Forms;

namespace Torlalor.INSITE.VehicleRange
{
    public partial class FeatureView
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblSubtitle;
        private Label lblInstructions;
        private Label lblMessage;
        private GroupBox gbxMethod;
        private RadioButton rbDistance;
        private RadioButton rbFuel;
        private RadioButton rbTime;
        private RadioButton rbTotalAverage;
        private RadioButton rbInstantaneousAverage;
        private DataGridView gridInput;
        private DataGridView gridOutput;
        private Button btnHelp;
        private Button btnApply;
        private ToolTip toolTip;

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set when the page loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.lblInstructions = new Label();
            this.lblMessage = new Label();
            this.gbxMethod = new GroupBox();
            this.rbDistance = new RadioButton();
            this.rbFuel = new RadioButton();
            this.rbTime = new RadioButton();
            this.rbTotalAverage = new RadioButton();
            this.rbInstantaneousAverage = new RadioButton();
            this.gridInput = new DataGridView();
            this.gridOutput = new DataGridView();
            this.btnHelp = new Button();
            this.btnApply = new Button();
            this.toolTip = new ToolTip(this.components);
            this.gbxMethod.SuspendLayout();
            this.SuspendLayout();
            this.lblTitle.Location = new System.Drawing.Point(10, 10);
            this.lblTitle.Size = new System.Drawing.Size(600, 20);
            this.lblSubtitle.Location = new System.Drawing.Point(10, 32);
            this.lblSubtitle.Size = new System.Drawing.Size(600, 20);
            this.lblInstructions.Location = new System.Drawing.Point(10, 54);
            this.lblInstructions.Size = new System.Drawing.Size(600, 20);
            // The methods in CalculationMethod's order, a button a row.
            RadioButton[] methods = { this.rbDistance, this.rbFuel, this.rbTime, this.rbTotalAverage, this.rbInstantaneousAverage };
            string[] names = { "rbDistance", "rbFuel", "rbTime", "rbTotalAverage", "rbInstantaneousAverage" };
            string[] texts = { "Distance", "Fuel", "Time", "Total Average", "Instantaneous Average" };
            for (int index = 0; index < methods.Length; index++)
            {
                methods[index].Name = names[index];
                methods[index].Text = texts[index];
                methods[index].Enabled = false;
                methods[index].Location = new System.Drawing.Point(10, 20 + index * 24);
                methods[index].Size = new System.Drawing.Size(180, 22);
                methods[index].CheckedChanged += new System.EventHandler(this.rbMethod_CheckedChanged);
                this.gbxMethod.Controls.Add(methods[index]);
            }
            this.gbxMethod.Location = new System.Drawing.Point(10, 80);
            this.gbxMethod.Size = new System.Drawing.Size(200, 145);
            this.gridInput.Name = "gridInput";
            this.gridInput.AllowUserToAddRows = false;
            this.gridInput.RowHeadersVisible = false;
            this.gridInput.Location = new System.Drawing.Point(220, 80);
            this.gridInput.Size = new System.Drawing.Size(400, 100);
            this.gridInput.ColumnCount = 3;
            this.gridInput.KeyDown += new KeyEventHandler(this.gridInput_KeyDown);
            this.gridOutput.Name = "gridOutput";
            this.gridOutput.AllowUserToAddRows = false;
            this.gridOutput.RowHeadersVisible = false;
            this.gridOutput.ReadOnly = true;
            this.gridOutput.Location = new System.Drawing.Point(220, 190);
            this.gridOutput.Size = new System.Drawing.Size(400, 100);
            this.gridOutput.ColumnCount = 3;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Location = new System.Drawing.Point(10, 300);
            this.btnHelp.Size = new System.Drawing.Size(90, 25);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            this.btnApply.Name = "btnApply";
            this.btnApply.Location = new System.Drawing.Point(110, 300);
            this.btnApply.Size = new System.Drawing.Size(90, 25);
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Location = new System.Drawing.Point(10, 335);
            this.lblMessage.Size = new System.Drawing.Size(600, 20);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSubtitle);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.gbxMethod);
            this.Controls.Add(this.gridInput);
            this.Controls.Add(this.gridOutput);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.lblMessage);
            this.Size = new System.Drawing.Size(640, 370);
            this.Load += new System.EventHandler(this.FeatureView_Load);
            this.gbxMethod.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
