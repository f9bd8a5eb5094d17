/*
 * Dialog shown while a named product is running, with a marquee bar and a Cancel button. The
 * FormClosing handler cancels every close attempt, so the form only goes away through CloseDialog
 * or the Cancel button, and both detach that handler before calling Close. The Cancel button also
 * raises UpdateProcessCancelledFromProductRunningForm with Cancel set to true, which is how
 * subscribers learn that the user gave up.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Torlalor.UpdateManager.Localization;

namespace Torlalor.UpdateManager.UpdateProcess
{
    /// <summary>
    /// Class defines a user defined control
    /// </summary>
    public class ProductRunningForm : Form
    {
        EventHandler<CancelEventArgs> updateProcessCancelled;
        /// <summary>
        /// Guards subscription changes to updateProcessCancelled; it is created in the constructor
        /// before anything can subscribe.
        /// </summary>
        private object eventLock;
        private IContainer components;
        private Button buttonCancel;
        private Label labelProductRunning;
        private Label labelCloseProductText;
        private ProgressBar progressBar;

        /// <summary>
        /// Event to be triggered when user cancel the UpdateProcess
        /// </summary>
        public event EventHandler<CancelEventArgs> UpdateProcessCancelledFromProductRunningForm
        {
            add
            {
                lock (eventLock)
                {
                    updateProcessCancelled += value;
                }
            }

            remove
            {
                lock (eventLock)
                {
                    updateProcessCancelled -= value;
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="productName">name of the product that found running</param>        
        public ProductRunningForm(string productName)
        {
            eventLock = new object();
            InitializeComponent();
            this.Text = Strings.UpdateManagerTitle;
            // Both labels use localized templates with the product name as the only format
            // argument.
            labelProductRunning.Text = string.Format(CultureInfo.InvariantCulture, Strings.ProductIsRunningText, productName);
            labelCloseProductText.Text = string.Format(CultureInfo.InvariantCulture, Strings.ProductRunningText, productName);
            buttonCancel.Text = Strings.Cancel;
        }

        /// <summary>
        /// to close the product running form
        /// </summary>
        public void CloseDialog()
        {
            // Removing a new delegate for the same method and instance detaches the one added in
            // InitializeComponent, because delegates compare by target and method; without this
            // step, Close would be cancelled.
            this.FormClosing -= new FormClosingEventHandler(this.ProductRunningForm_FormClosing);
            this.Close();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Event to be triggered when cancel button is pressed on ProductRUnningForm
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            CancelEventArgs eventArgs = new CancelEventArgs();
            eventArgs.Cancel = true;
            this.FormClosing -= new FormClosingEventHandler(this.ProductRunningForm_FormClosing);
            this.Close();            
            // Subscribers are notified only after the form has closed, and the null-conditional
            // call skips raising when nobody has subscribed.
            updateProcessCancelled?.Invoke(this, eventArgs);
        }
        
        /// <summary>
        /// Event to be fired before closing the ProductRunningForm
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProductRunningForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //We need to wait for while to let the process exist. Cancelling the close to avoid proccess lock
            e.Cancel = true;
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
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelProductRunning = new System.Windows.Forms.Label();
            this.labelCloseProductText = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(192, 120);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelProductRunning
            // 
            this.labelProductRunning.Location = new System.Drawing.Point(9, 9);
            this.labelProductRunning.Name = "labelProductRunning";
            this.labelProductRunning.Size = new System.Drawing.Size(438, 40);
            this.labelProductRunning.TabIndex = 1;
            // 
            // labelCloseProductText
            // 
            this.labelCloseProductText.Location = new System.Drawing.Point(9, 64);
            this.labelCloseProductText.Name = "labelCloseProductText";
            this.labelCloseProductText.Size = new System.Drawing.Size(438, 24);
            this.labelCloseProductText.TabIndex = 2;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 91);
            this.progressBar.MarqueeAnimationSpeed = 50;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(435, 23);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 3;
            // 
            // ProductRunningForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(459, 147);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelCloseProductText);
            this.Controls.Add(this.labelProductRunning);
            this.Controls.Add(this.buttonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProductRunningForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProductRunningForm_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
