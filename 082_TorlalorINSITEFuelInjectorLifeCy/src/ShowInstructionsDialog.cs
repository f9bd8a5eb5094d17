/*
 * Shows read-only instruction text in a rich text box that fills the form, with a button docked
 * underneath that closes it with an OK result. The constructor builds the controls; Display then
 * supplies the title, text and button caption, none of which are set before.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.FuelInjectorLifeCycleMonitor
{
	public class ShowInstructionsDialog : Form
	{
		private IContainer components;

		private RichTextBox instructionsTextBox;

		private Button okButton;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShowInstructionsDialog()
		{
			this.InitializeLayout(this, EventArgs.Empty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Display(string dialogTitleText, string instructionsText, string okButtonText)
		{
			this.Text = dialogTitleText;
			this.okButton.Text = okButtonText;
			this.instructionsTextBox.Text = instructionsText;
			// Zeroing the selection puts the caret at the start with nothing highlighted.
			this.instructionsTextBox.SelectionStart = 0;
			this.instructionsTextBox.SelectionLength = 0;
			this.PerformLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeLayout(object sender, EventArgs e)
		{
			this.instructionsTextBox = new RichTextBox();
			this.okButton = new Button();
			this.SuspendLayout();
			this.instructionsTextBox.ReadOnly = true;
			this.instructionsTextBox.Dock = DockStyle.Fill;
			this.instructionsTextBox.TabIndex = 1;
			this.okButton.BackColor = Control.DefaultBackColor;
			this.okButton.UseVisualStyleBackColor = false;
			this.okButton.Dock = DockStyle.Bottom;
			// Tab index 0 gives the button first focus, ahead of the text box at 1.
			this.okButton.TabIndex = 0;
			this.okButton.Click += this.OkButton_Click;
			this.Controls.Add(this.instructionsTextBox);
			// Docking works in reverse z-order: the button, added last, takes the bottom strip
			// first and the fill text box gets the rest.
			this.Controls.Add(this.okButton);
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new SizeF(8f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ShowInTaskbar = false;
			this.ControlBox = true;
			this.StartPosition = FormStartPosition.Manual;
			this.MaximizeBox = true;
			this.ResumeLayout(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OkButton_Click(object sender, EventArgs e)
		{
			// Setting DialogResult lets a ShowDialog caller read OK; Close also ends the form when
			// it was shown without ShowDialog.
			base.DialogResult = DialogResult.OK;
			base.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			bool flag2 = disposing && this.components != null;
			if (flag2)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
