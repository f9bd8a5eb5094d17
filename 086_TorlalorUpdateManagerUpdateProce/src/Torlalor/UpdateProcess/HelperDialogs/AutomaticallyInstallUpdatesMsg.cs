/*
 * Topmost fixed dialog that shows a localized message about pending updates and a remaining time,
 * refreshed through UpdateMessage. Its only button, labelled OK, records that the application
 * should shut down, sets the dialog result to Cancel and exits the application. Callers read the
 * recorded flag through getApplicationStatus or through the public field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Torlalor.UpdateManager.Localization;
using Torlalor.UpdateManager.UpdateProcess.Properties;

namespace Torlalor.UpdateProcess.HelperDialogs
{
    /// <summary>
    /// Custom class to modify the message box with an time remaining scenario 
    /// and triggered only when there is pending updates
    /// </summary>
    public class AutomaticallyInstallUpdatesMsg : Form
    {
        /// <summary>
        /// whether the update windows form application itself to be shutdown or not
        /// </summary>
        public bool applicationStatus = false;
        private IContainer components;
        private Button cancel;
        private Label cautionProductIsNotRunningLabel;
        private PictureBox pictureBoxInfoIcon;

        /// <summary>
        /// Constructor 
        /// </summary>
        public AutomaticallyInstallUpdatesMsg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Even triggered when cancel button is triggered
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancel_Click(object sender, EventArgs e)
        {
            // Set before Application.Exit so code that reads getApplicationStatus after the dialog
            // returns sees true; Escape triggers this same handler because the button is the
            // form's CancelButton.
            applicationStatus = true;
            DialogResult = DialogResult.Cancel;
            Application.Exit();
        }

        /// <summary>
        /// To update the message displayed 
        /// </summary>
        /// <param name="availableUpdatesApplication">available updates</param>
        /// <param name="_RemainingTime">time remaining</param>
        public void UpdateMessage(string availableUpdatesApplication, string _RemainingTime)
        {            
            // Each call replaces the whole label text; the two arguments fill the template's
            // format placeholders in order, using the invariant culture for formatting.
            string text = string.Format(CultureInfo.InvariantCulture, Strings.AutomaticallyInstallUpdatesMessage, availableUpdatesApplication, _RemainingTime.ToString());
            cautionProductIsNotRunningLabel.Text = text;
        }

        /// <summary>
        /// to get application shut down status
        /// </summary>
        /// <returns></returns>
        public bool getApplicationStatus()
        {
            // False until the button handler runs.
            return applicationStatus;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cancel = new System.Windows.Forms.Button();
            this.cautionProductIsNotRunningLabel = new System.Windows.Forms.Label();
            this.pictureBoxInfoIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfoIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // cancel
            // 
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel.Location = new System.Drawing.Point(194, 153);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(67, 23);
            this.cancel.TabIndex = 0;
            this.cancel.Text = "OK";
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // cautionProductIsNotRunningLabel
            // 
            this.cautionProductIsNotRunningLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cautionProductIsNotRunningLabel.Location = new System.Drawing.Point(43, 9);
            this.cautionProductIsNotRunningLabel.Name = "cautionProductIsNotRunningLabel";
            this.cautionProductIsNotRunningLabel.Size = new System.Drawing.Size(387, 141);
            this.cautionProductIsNotRunningLabel.TabIndex = 1;
            this.cautionProductIsNotRunningLabel.Text = "label1";
            // 
            // pictureBoxInfoIcon
            // 
            this.pictureBoxInfoIcon.Image = global::Torlalor.UpdateManager.UpdateProcess.Properties.Resources.MsgInfoIcon;
            this.pictureBoxInfoIcon.Location = new System.Drawing.Point(8, 54);
            this.pictureBoxInfoIcon.Name = "pictureBoxInfoIcon";
            this.pictureBoxInfoIcon.Size = new System.Drawing.Size(34, 33);
            this.pictureBoxInfoIcon.TabIndex = 2;
            this.pictureBoxInfoIcon.TabStop = false;
            // 
            // AutomaticallyInstallUpdatesMsg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel;
            this.ClientSize = new System.Drawing.Size(443, 181);
            this.Controls.Add(this.cautionProductIsNotRunningLabel);
            this.Controls.Add(this.pictureBoxInfoIcon);
            this.Controls.Add(this.cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutomaticallyInstallUpdatesMsg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Caution";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfoIcon)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
