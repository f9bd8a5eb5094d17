/*
 * Shows instruction text in a modeless, read-only window. A single button closes it, and so does
 * losing activation. DisplayDlg sets the title, text and button caption before it shows the
 * window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Torlalor.INSITE.FuelInjectorControlReset.View
{
    public class ShowInstructionDlg : Form
    {
        private RichTextBox _instructionTextBox;
        private Button _btnOk;
        private System.ComponentModel.IContainer components = null;

        public ShowInstructionDlg()
        {
            InitializeComponent();
        }

        public void DisplayDlg(string title, string instructionDisplayString, string okBtnText)
        {
            this.Text = title;
            _instructionTextBox.Text = instructionDisplayString;
            _btnOk.Text = okBtnText;
            // Show is modeless, so DisplayDlg returns at once and does not wait for the dialog to
            // close.
            Show();
        }

        /// <summary>
        /// Closing on Deactivate means that clicking any other window dismisses the dialog.
        /// </summary>
        private void ShowInstructionDlg_Deactivate(object sender, EventArgs e)
        {
            Close();
        }

        private void OnOkButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _instructionTextBox = new RichTextBox();
            _btnOk = new Button();
            this.SuspendLayout();
            //
            // _instructionTextBox
            //
            _instructionTextBox.BorderStyle = BorderStyle.None;
            _instructionTextBox.Location = new Point(22, 12);
            _instructionTextBox.Name = "_instructionTextBox";
            _instructionTextBox.ReadOnly = true;
            _instructionTextBox.ScrollBars = RichTextBoxScrollBars.ForcedVertical;
            _instructionTextBox.Size = new Size(728, 361);
            _instructionTextBox.TabIndex = 0;
            _instructionTextBox.Text = "";
            //
            // _btnOk
            //
            _btnOk.Location = new Point(336, 400);
            _btnOk.Name = "_btnOk";
            _btnOk.Size = new Size(75, 23);
            _btnOk.TabIndex = 1;
            _btnOk.UseVisualStyleBackColor = true;
            _btnOk.Click += new EventHandler(OnOkButtonClick);
            //
            // ShowInstructionDlg
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new Size(800, 450);
            this.Controls.Add(_btnOk);
            this.Controls.Add(_instructionTextBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowInstructionDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Deactivate += new EventHandler(ShowInstructionDlg_Deactivate);
            this.ResumeLayout(false);
        }
    }
}
