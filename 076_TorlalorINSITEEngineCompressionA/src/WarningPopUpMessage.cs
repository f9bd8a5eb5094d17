/*
 * A fixed-size dialog with a caption label, a number label and an Abort button. When the timer is
 * shown, a one-second WinForms timer lowers the stored count by one on each tick, and each change
 * goes through the property setter so the number label follows. The count stops at zero without
 * closing the form. The timer is disposed once the form closes.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest.View
{
    /// <summary>
    /// The warning the page shows during the run: its title, a time remaining (counted down a
    /// second at a time when the timer is shown) and a button that closes it (abort).
    /// </summary>
    [System.ComponentModel.DesignerCategory("Form")]
    public class WarningPopUpMessage : Form
    {
        private readonly Label labelTimer = new Label { Location = new Point(12, 12), Size = new Size(200, 20) };
        private readonly Label labelTimerValue = new Label { Location = new Point(216, 12), Size = new Size(80, 20) };
        /// <summary>
        /// Clicking this button ends a modal ShowDialog with DialogResult.Abort.
        /// </summary>
        private readonly Button buttonAbort = new Button { Location = new Point(110, 44), Size = new Size(90, 26), DialogResult = DialogResult.Abort };
        /// <summary>
        /// A WinForms timer ticks on the UI thread, so the tick handler can set the label directly.
        /// </summary>
        private readonly Timer countdown = new Timer { Interval = 1000 };
        private int timerValue;

        public WarningPopUpMessage(bool isTimerDisplayed, int timerValue)
        {
            this.ClientSize = new Size(310, 80);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.labelTimer.Visible = isTimerDisplayed;
            this.labelTimerValue.Visible = isTimerDisplayed;
            this.Controls.AddRange(new Control[] { this.labelTimer, this.labelTimerValue, this.buttonAbort });
            // Set through the property so the label shows the starting count at once, e.g. 30
            // shows "30".
            this.WarningPopUpMessageTimerValue = timerValue;
            this.countdown.Tick += this.OnCountdownTick;
            // The countdown runs only when its labels are visible.
            this.countdown.Enabled = isTimerDisplayed;
            this.FormClosed += (sender, e) => this.countdown.Dispose();
        }

        public string WarningPopUpMessageTitle
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string WarningPopUpMessageLabel
        {
            get { return this.labelTimer.Text; }
            set { this.labelTimer.Text = value; }
        }

        /// <summary>
        /// The time remaining (s).
        /// </summary>
        public int WarningPopUpMessageTimerValue
        {
            get
            {
                return this.timerValue;
            }

            set
            {
                this.timerValue = value;
                this.labelTimerValue.Text = value.ToString(CultureInfo.CurrentCulture);
            }
        }

        public string WarningPopUpMessageButtonText
        {
            get { return this.buttonAbort.Text; }
            set { this.buttonAbort.Text = value; }
        }

        private void OnCountdownTick(object sender, EventArgs e)
        {
            // The guard holds the count at zero: 2 becomes 1, then 0, then stays 0 on later ticks.
            if (this.timerValue > 0)
            {
                this.WarningPopUpMessageTimerValue = this.timerValue - 1;
            }
        }
    }
}
