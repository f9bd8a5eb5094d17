using C1.Win.C1FlexGrid;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using System.ComponentModel;
using System.Windows.Forms;
using Torlalor.INSITE.FuelLevelOverrideTest;

namespace Torlalor.JALNOTEC.FuelLevelOverrideTest
{
    partial class TestView
    {
        #region Class Members

        private IContainer components;
        private RichTextBox statusTxtBox;
        private GroupBox inputGroupBox;
        private GroupBox statusGroupBox;
        private C1FlexGrid grid;
        private NumericUpDownNullable stepValueNumericUpDown;
        private GroupBox fuelLevelOverrideGroupBox;
        private Label fuelLevelValueLabel;
        private Button applyButton;
        private BindingSource bindingSource;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.Design", "2.0.0.0")]
        private void InitializeComponent()
        {
            this.components = new Container();
            this.bindingSource = new BindingSource(this.components);
            this.statusTxtBox = new RichTextBox();
            this.inputGroupBox = new GroupBox();
            this.statusGroupBox = new GroupBox();
            this.grid = new C1FlexGrid();
            this.stepValueNumericUpDown = new NumericUpDownNullable();
            this.fuelLevelOverrideGroupBox = new GroupBox();
            this.fuelLevelValueLabel = new Label();
            this.applyButton = new Button();
            this.inputGroupBox.SuspendLayout();
            this.statusGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.fuelLevelOverrideGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusTxtBox
            // 
            this.statusTxtBox.BackColor = System.Drawing.SystemColors.Window;
            this.statusTxtBox.BorderStyle = BorderStyle.Fixed3D;
            this.statusTxtBox.Location = new System.Drawing.Point(9, 24);
            this.statusTxtBox.Margin = new Padding(2, 2, 2, 2);
            this.statusTxtBox.Name = "statusTxtBox";
            this.statusTxtBox.ReadOnly = true;
            this.statusTxtBox.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.statusTxtBox.Size = new System.Drawing.Size(350, 552);
            this.statusTxtBox.TabIndex = 0;
            this.statusTxtBox.Text = "";
            // 
            // inputGroupBox
            // 
            this.inputGroupBox.Controls.Add(this.fuelLevelOverrideGroupBox);
            this.inputGroupBox.Location = new System.Drawing.Point(9, 9);
            this.inputGroupBox.Margin = new Padding(2, 2, 2, 2);
            this.inputGroupBox.Name = "inputGroupBox";
            this.inputGroupBox.Padding = new Padding(2, 2, 2, 2);
            this.inputGroupBox.Size = new System.Drawing.Size(561, 102);
            this.inputGroupBox.TabIndex = 1;
            this.inputGroupBox.TabStop = false;
            // 
            // statusGroupBox
            // 
            this.statusGroupBox.Controls.Add(this.statusTxtBox);
            this.statusGroupBox.Location = new System.Drawing.Point(580, 9);
            this.statusGroupBox.Margin = new Padding(2, 2, 2, 2);
            this.statusGroupBox.Name = "statusGroupBox";
            this.statusGroupBox.Padding = new Padding(2, 2, 2, 2);
            this.statusGroupBox.Size = new System.Drawing.Size(367, 586);
            this.statusGroupBox.TabIndex = 2;
            this.statusGroupBox.TabStop = false;
            // 
            // grid
            // 
            this.grid.Location = new System.Drawing.Point(9, 116);
            this.grid.Margin = new Padding(2, 2, 2, 2);
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(561, 479);
            this.grid.TabIndex = 3;
            // 
            // stepValueNumericUpDown
            // 
            this.stepValueNumericUpDown.BackColor = System.Drawing.Color.White;
            this.stepValueNumericUpDown.BorderStyle = BorderStyle.FixedSingle;
            this.stepValueNumericUpDown.Location = new System.Drawing.Point(176, 27);
            this.stepValueNumericUpDown.Margin = new Padding(2, 2, 2, 2);
            this.stepValueNumericUpDown.Name = "stepValueNumericUpDown";
            this.stepValueNumericUpDown.Size = new System.Drawing.Size(98, 23);
            this.stepValueNumericUpDown.TabIndex = 2;
            // The spinner and the apply button were wired to no handler.
            this.stepValueNumericUpDown.ValueChanged += new System.EventHandler(this.minValueNumericUpDown_ValueChanged);
            // 
            // fuelLevelOverrideGroupBox
            // 
            this.fuelLevelOverrideGroupBox.Controls.Add(this.fuelLevelValueLabel);
            this.fuelLevelOverrideGroupBox.Controls.Add(this.stepValueNumericUpDown);
            this.fuelLevelOverrideGroupBox.Location = new System.Drawing.Point(9, 17);
            this.fuelLevelOverrideGroupBox.Margin = new Padding(2, 2, 2, 2);
            this.fuelLevelOverrideGroupBox.Name = "fuelLevelOverrideGroupBox";
            this.fuelLevelOverrideGroupBox.Padding = new Padding(2, 2, 2, 2);
            this.fuelLevelOverrideGroupBox.Size = new System.Drawing.Size(543, 57);
            this.fuelLevelOverrideGroupBox.TabIndex = 0;
            this.fuelLevelOverrideGroupBox.TabStop = false;
            this.fuelLevelOverrideGroupBox.Text = "Fuel Level Override";
            // 
            // fuelLevelValueLabel
            // 
            this.fuelLevelValueLabel.AutoSize = true;
            this.fuelLevelValueLabel.Location = new System.Drawing.Point(129, 29);
            this.fuelLevelValueLabel.Margin = new Padding(2, 0, 2, 0);
            this.fuelLevelValueLabel.Name = "fuelLevelValueLabel";
            this.fuelLevelValueLabel.Size = new System.Drawing.Size(39, 15);
            this.fuelLevelValueLabel.TabIndex = 1;
            this.fuelLevelValueLabel.Text = "Value";
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(11, 600);
            this.applyButton.Margin = new Padding(2, 2, 2, 2);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(559, 24);
            this.applyButton.TabIndex = 0;
            this.applyButton.Text = "Apply Fuel Level Override";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // TestView
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(953, 627);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.statusGroupBox);
            this.Controls.Add(this.inputGroupBox);
            this.DoubleBuffered = true;
            this.Margin = new Padding(2, 2, 2, 2);
            this.Text = "FuelLevelOverrideTestView";
            this.inputGroupBox.ResumeLayout(false);
            this.statusGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.fuelLevelOverrideGroupBox.ResumeLayout(false);
            this.fuelLevelOverrideGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
