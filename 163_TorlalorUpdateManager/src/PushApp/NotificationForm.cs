/*
 * Shows a top-most dialog with an update's name and RTF description. For offer types it asks
 * whether to install now (Yes/No); for the three error types it only informs (OK). The constructor
 * stores the type, the update and the postpone count, and records the label heights right after
 * InitializeComponent. On Load, LocalizeUI fills the texts for the type, and only then does the
 * layout code shift controls by how far each label's height moved from its recorded value. The
 * form can be closed only through a button, which sets DialogResult for the caller, or by a
 * Windows shutdown.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Torlalor.UpdateManager.UpdateModel;
using System.Drawing;
using Torlalor.UpdateManager.Localization;
using Torlalor.UpdateManager.Utilities;
using Torlalor.UpdateManager.Remoting;
using System.Runtime.CompilerServices;

namespace Torlalor.UpdateManager.PushApp
{
    /// <summary>
    /// Just Form for notification
    /// </summary>
    partial class NotificationForm : LocationSavingForm
    {
        /// <summary>
        /// Closing doesn't need a confirm if the app is closing on purpose
        /// </summary>
        private bool _IsClosing;
        /// <summary>
        /// Push-INfo
        /// </summary>
        private Update _Update;
        /// <summary>
        /// _PostponeCount is subtracted from PushInformation.PostponeLimit to give the count shown
        /// to the user. The other three hold label heights in pixels, not text lengths, taken
        /// before any text change; they are the baselines RepositionEveryThing measures against.
        /// </summary>
        private int _PostponeCount, _TitleLength, _BottomLeftLength, _BottomRightLength;

        /// <summary>
        /// Type of form
        /// </summary>
        internal PushNotificationFormType Type
        {
            // Set only in the constructor; it chooses both the texts in LocalizeUI and which
            // buttons are visible.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowAndActivate()
        {
            // Restores a minimized window first, so Show and Activate bring up a usable form.
            this.WindowState = FormWindowState.Normal;
            this.Show();
            this.BringToFront();
            this.Activate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotificationForm(PushNotificationFormType type, Update update, int postponeCount)
        {
            this.InitializeComponent();
            this.Type = type;
            _Update = update;
            _PostponeCount = postponeCount;
            // Captured right after InitializeComponent and before LocalizeUI changes any text, so
            // each value is the height of the designer text.
            _TitleLength = m_TitleLabel.Size.Height;
            _BottomLeftLength = m_BottomLeftLabel.Size.Height;
            _BottomRightLength = m_BottomRightLabel.Size.Height;
            _IsClosing = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NotificationForm_Load(object sender, EventArgs e)
        {
            // Must run before the layout step, because auto-sized labels only get their final
            // heights once their localized text is set.
            LocalizeUI();
            DeterminePostponePromiseVisibleAndLoc();
            m_FiletNameLabel.Text = this._Update.Name;
            // The form is shown before the description is loaded, so a slow or failing RTF load
            // still leaves a visible dialog.
            this.ShowAndActivate();
            try
            {
                // Setting Rtf throws ArgumentException when the text is not valid RTF; the catch
                // logs it and leaves the box empty rather than showing the designer placeholder.
                this.m_DescriptionRichTextBox.Rtf = this._Update.Description;
            }
            catch (ArgumentException ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Fail to load rtf file for ") + this._Update.Name);
                Logger.DefaultInstance.TryLog(this, ex);
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Changes Needed to the rtf file due to syntax errors."));
                this.m_DescriptionRichTextBox.Text = String.Empty;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NotificationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels every close that no button handler started, except a Windows shutdown, which
            // is let through so it is not blocked. The control box is hidden, so the buttons are
            // the normal way out.
            if (!this._IsClosing && e.CloseReason != CloseReason.WindowsShutDown)
            {
                e.Cancel = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LocalizeUI()
        {
            try
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Localize UI"));
                // Set before any resource is read so every string below comes from the current
                // locale.
                Strings.Culture = LocaleManager.CurrentCulture;
                this.Text = Strings.UpdateManagerTitle;
                this.m_FiletNameTagLabel.Text = Strings.Name;
                this.yesBtn.Text = Strings.Yes;
                this.noBtn.Text = Strings.No;
                this.okBtn.Text = Strings.OK;
                switch (Type)
                {
                    case PushNotificationFormType.Start:
                        // The same title is used for all four offer types; they differ only in the
                        // bottom-left text.
                        this.m_TitleLabel.Text = String.Format(CultureInfo.InvariantCulture, Strings.UpdateAvailablePleaseReview, ProductController.GetProductName(this._Update.ProductId));
                        this.m_BottomLeftLabel.Text = String.Empty;
                        this.m_BottomRightLabel.Text = Strings.InstallNowOption;
                        break;
                    case PushNotificationFormType.ForceDateOnly:
                        this.m_TitleLabel.Text = String.Format(CultureInfo.InvariantCulture, Strings.UpdateAvailablePleaseReview, ProductController.GetProductName(this._Update.ProductId));
                        this.m_BottomLeftLabel.Text = String.Format(CultureInfo.InvariantCulture, Strings.InstallAfterDateOnlyText, this._Update.PushInformation.ForceAfterDate.ToShortDateString());
                        this.m_BottomRightLabel.Text = Strings.InstallNowOption;
                        break;
                    case PushNotificationFormType.PostponeLimitOnly:
                        this.m_TitleLabel.Text = String.Format(CultureInfo.InvariantCulture, Strings.UpdateAvailablePleaseReview, ProductController.GetProductName(this._Update.ProductId));
                        // Shows the remaining postpones, e.g. a limit of 5 with 2 already counted
                        // gives 3.
                        this.m_BottomLeftLabel.Text = String.Format(CultureInfo.InvariantCulture, Strings.PostponeLimitOnlyText, this._Update.PushInformation.PostponeLimit - _PostponeCount);
                        this.m_BottomRightLabel.Text = Strings.InstallNowOption;
                        break;
                    case PushNotificationFormType.Both:
                        this.m_TitleLabel.Text = String.Format(CultureInfo.InvariantCulture, Strings.UpdateAvailablePleaseReview, ProductController.GetProductName(this._Update.ProductId));
                        this.m_BottomLeftLabel.Text = String.Format(CultureInfo.InvariantCulture, Strings.DateAndLimitText, this._Update.PushInformation.PostponeLimit - _PostponeCount, this._Update.PushInformation.ForceAfterDate.ToShortDateString());
                        this.m_BottomRightLabel.Text = Strings.InstallNowOption;
                        break;
                    case PushNotificationFormType.ErrorForceDateOnly:
                        // Error types clear both bottom labels, so RepositionEveryThing collapses
                        // those rows and only the title and OK button remain below the
                        // description.
                        this.m_TitleLabel.Text = Strings.UpdateInstallDateExpired;
                        this.m_BottomLeftLabel.Text = String.Empty;
                        this.m_BottomRightLabel.Text = String.Empty;
                        break;
                    case PushNotificationFormType.ErrorLimitOnly:
                        this.m_TitleLabel.Text = Strings.UpdateInstallCountExceeded;
                        this.m_BottomLeftLabel.Text = String.Empty;
                        this.m_BottomRightLabel.Text = String.Empty;
                        break;
                    case PushNotificationFormType.ErrorNoReason:
                        this.m_TitleLabel.Text = Strings.UpdateInstallNoReason;
                        this.m_BottomLeftLabel.Text = String.Empty;
                        this.m_BottomRightLabel.Text = String.Empty;
                        break;
                }
            }
            catch (Exception e)
            {
                // If anything above throws, labels that were already set keep their new text and
                // the rest keep the designer text; the form still opens.
                Logger.DefaultInstance.TryLog(this, e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeterminePostponePromiseVisibleAndLoc()
        {
            RepositionEveryThing();
            // Places Yes at one third and No at two thirds of the form width, and OK in the
            // center. With integer division, a 480-wide form and 100-wide buttons give Yes at x
            // 110, No at 270 and OK at 190.
            this.yesBtn.Location = new Point(this.Width / 3 - this.yesBtn.Width / 2, this.yesBtn.Location.Y);
            this.noBtn.Location = new Point((this.Width / 3) * 2 - this.noBtn.Width / 2, this.noBtn.Location.Y);
            this.okBtn.Location = new Point(this.Width / 2 - this.okBtn.Width / 2, this.okBtn.Location.Y);
            // Centered after RepositionEveryThing, because its width depends on the localized
            // text.
            this.m_BottomRightLabel.Location = new Point(this.Width / 2 - this.m_BottomRightLabel.Width / 2, this.m_BottomRightLabel.Location.Y);
            // Only one button set is visible at a time: error types offer no choice, so OK alone
            // is shown.
            if (PushNotificationFormType.ErrorNoReason == this.Type ||
                PushNotificationFormType.ErrorForceDateOnly == this.Type ||
                PushNotificationFormType.ErrorLimitOnly == this.Type)
            {
                this.yesBtn.Visible = false;
                this.noBtn.Visible = false;
                this.okBtn.Visible = true;
            }
            else
            {
                this.yesBtn.Visible = true;
                this.noBtn.Visible = true;
                this.okBtn.Visible = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RepositionEveryThing()
        {
            // The title label auto-sizes with a maximum width, so longer text wraps and grows it
            // downward. Example: baseline 40, wrapped height 60 gives an offset of 20, so the form
            // grows by 20 and every control below moves down by 20.
            int titleOffset = this.m_TitleLabel.Size.Height - _TitleLength;
            if (titleOffset != 0)
            {
                this.Height = this.Height + titleOffset;
                this.m_FiletNameTagLabel.Location = new Point(this.m_FiletNameTagLabel.Location.X, this.m_FiletNameTagLabel.Location.Y + titleOffset);
                this.m_FiletNameLabel.Location = new Point(this.m_FiletNameLabel.Location.X, this.m_FiletNameLabel.Location.Y + titleOffset);
                this.m_DescriptionRichTextBox.Location = new Point(this.m_DescriptionRichTextBox.Location.X, this.m_DescriptionRichTextBox.Location.Y + titleOffset);
                this.m_BottomLeftLabel.Location = new Point(this.m_BottomLeftLabel.Location.X, this.m_BottomLeftLabel.Location.Y + titleOffset);
                this.m_BottomRightLabel.Location = new Point(this.m_BottomRightLabel.Location.X, this.m_BottomRightLabel.Location.Y + titleOffset);
                this.yesBtn.Location = new Point(this.yesBtn.Location.X, this.yesBtn.Location.Y + titleOffset);
                this.noBtn.Location = new Point(this.noBtn.Location.X, this.noBtn.Location.Y + titleOffset);
                this.okBtn.Location = new Point(this.okBtn.Location.X, this.okBtn.Location.Y + titleOffset);
            }

            // Size might have changed
            this.m_FiletNameLabel.Location = new Point(this.m_FiletNameTagLabel.Location.X + this.m_FiletNameTagLabel.Size.Width + 10, this.m_FiletNameLabel.Location.Y);
            int leftOffset = 0;
            if (!string.IsNullOrEmpty(this.m_BottomLeftLabel.Text))
            {
                leftOffset = this.m_BottomLeftLabel.Size.Height - _BottomLeftLength;
            }
            else
            {
                // An empty label would still keep its row, so the row's height plus a 15 pixel gap
                // is removed. With a baseline of 40 this gives -55, and the form and the controls
                // below move up by 55.
                leftOffset = -(_BottomLeftLength + 15);
            }
            if (leftOffset != 0)
            {
                this.Height = this.Height + leftOffset;
                this.m_BottomRightLabel.Location = new Point(this.m_BottomRightLabel.Location.X, this.m_BottomRightLabel.Location.Y + leftOffset);
                this.yesBtn.Location = new Point(this.yesBtn.Location.X, this.yesBtn.Location.Y + leftOffset);
                this.noBtn.Location = new Point(this.noBtn.Location.X, this.noBtn.Location.Y + leftOffset);
                this.okBtn.Location = new Point(this.okBtn.Location.X, this.okBtn.Location.Y + leftOffset);
            }

            // This step comes after the left-label shift, so the buttons carry both offsets. An
            // empty right label with a baseline of 20 removes 35 more pixels.
            int rightOffset = 0;
            if (this.m_BottomRightLabel.Text != null && this.m_BottomRightLabel.Text != string.Empty)
            {
                rightOffset = this.m_BottomRightLabel.Size.Height - _BottomRightLength;
            }
            else
            {
                rightOffset = -(_BottomRightLength + 15);
            }

            if (rightOffset != 0)
            {
                this.Height = this.Height + rightOffset;
                this.yesBtn.Location = new Point(this.yesBtn.Location.X, this.yesBtn.Location.Y + rightOffset);
                this.noBtn.Location = new Point(this.noBtn.Location.X, this.noBtn.Location.Y + rightOffset);
                this.okBtn.Location = new Point(this.okBtn.Location.X, this.okBtn.Location.Y + rightOffset);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void okBtn_Click(object sender, EventArgs e)
        {
            // _IsClosing must be set before Close, otherwise the FormClosing handler cancels the
            // close. The caller reads OK, Yes or No from DialogResult.
            this.DialogResult = DialogResult.OK;
            this._IsClosing = true;
            this.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void yesBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            this._IsClosing = true;
            this.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void noBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this._IsClosing = true;
            this.Close();
        }
    }
}
