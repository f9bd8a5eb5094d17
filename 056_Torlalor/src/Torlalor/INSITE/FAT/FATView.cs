/*
 * Serves as the factory test's COM property page, a thin view over a presenter. The host's
 * SetHelper, Init and UnLoad calls and the form's Load are passed on as events, and the presenter
 * drives the page back through the IFATView setters. Clicks on Start, Show and Back become
 * presenter calls. Start or stop is chosen from the state stored with the Start button's text.
 * Whenever the presenter publishes a menu-bar refresh, the back button is enabled or disabled to
 * match.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.AddIns.FAT.FATAddin.Presenter;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.FAT
{
    /// <summary>
    /// The factory test's page: title, instructions (Show gives them in full), the status area,
    /// the share of the sequence completed, the start/stop button and the back button. Its events
    /// go to the presenter it makes; the presenter's menu refresh sets the back button.
    /// </summary>
    [Guid("0E5A7C21-3B64-4F0D-9C56-05600000F002")]
    [ComVisible(true)]
    [ProgId("Torlalor.FATView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FATView : ECMPropertyPage, IFATView, IPresenterEventListener
    {
        /// <summary>
        /// Filled only by SetPresenter; the click handlers and the menu refresh call through it, so
        /// SetPresenter must have run before any of them fires.
        /// </summary>
        private IFATPresenter presenter;
        /// <summary>
        /// Stored by SetButtonTextAndStatus together with the Start button's text, so what the
        /// button says and what a click does are set in one step.
        /// </summary>
        private ButtonStatus buttonStatus;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public FATView()
        {
            this.InitializeComponent();
            // The new presenter is not kept here; the presenter field is assigned only when
            // SetPresenter is called with it.
            new FATPresenter(this);
        }

        public event Action OnLoadUIPage;

        public event Action OnUnload;

        public event Action<IFATModel> SetModel;

        public event Action<string, IErrorDisplay, object> OnInit;

        #region ECMPropertyPage

        protected override void SetHelper(object pUnkHelper)
        {
            // The helper's document, obtained through GetDocument as an IFATModel, becomes the
            // presenter's model; with no subscriber the call does nothing.
            this.SetModel?.Invoke(this.GetDocument<IFATModel>(pUnkHelper));
        }

        protected override void Init(string regKeyPath)
        {
            // Passes on the error display and kernel inherited from ECMPropertyPage along with the
            // registry path.
            this.OnInit?.Invoke(regKeyPath, this.errorDisplay, this.Kernel);
        }

        protected override void UnLoad()
        {
            this.OnUnload?.Invoke();
        }

        #endregion

        #region IFATView

        public void SetPresenter(IFATPresenter presenter)
        {
            this.presenter = presenter;
            // Only a presenter that also implements IPresenterEventPublisher gets the back-button
            // refresh; otherwise Back keeps whatever SetBackButtonEnableORDisable last set.
            IPresenterEventPublisher publisher = presenter as IPresenterEventPublisher;
            if (publisher != null)
            {
                publisher.MenuBarStateRefreshRequested += this.IPresenterEventPublisher_MenuBarStateRefreshRequested;
            }
        }

        public void SetTitle(string title, string formTitle)
        {
            this.lblTitle.Text = title;
            // Sets both the heading label and the window text.
            this.Text = formTitle;
        }

        public void SetSubtitle(string subTitle)
        {
            this.lblSubtitle.Text = subTitle;
        }

        public void SetInstructionTitle(string instructionTitle)
        {
            this.gbxInstructions.Text = instructionTitle;
        }

        public void SetInstructions(string instructions)
        {
            this.lblInstructions.Text = instructions;
        }

        public void SetShowText(string showText)
        {
            this.btnShow.Text = showText;
        }

        public void SetStatusTitle(string statusTitle)
        {
            this.gbxStatus.Text = statusTitle;
        }

        public void SetButtonTextAndStatus(string startButtonText, ButtonStatus buttonStatus)
        {
            this.btnStart.Text = startButtonText;
            this.buttonStatus = buttonStatus;
        }

        public void SetBackButtonText(string backButtonText)
        {
            this.btnBack.Text = backButtonText;
        }

        public void SetBackButtonEnableORDisable(bool isEnabled)
        {
            this.btnBack.Enabled = isEnabled;
        }

        public void DisableUI()
        {
            // Disabling the parent panel makes every control on the page inactive at once, without
            // changing each child's own Enabled value.
            this.pnlParent.Enabled = false;
        }

        public void DisplayFATUI()
        {
            this.pnlParent.Enabled = true;
            this.pnlParent.Visible = true;
        }

        public DialogResult DisplayPopUpBeforeLoadingUI(string PopUpBeforeLoadingUI, string PopUpTitle)
        {
            return MessageBox.Show(this, PopUpBeforeLoadingUI, PopUpTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
        }

        public void SetStartButtonEnable(bool isVisible)
        {
            // Despite the parameter's name, this sets whether Start can be clicked, not whether it
            // is shown.
            this.btnStart.Enabled = isVisible;
        }

        public void UpdateStatusArea(string status)
        {
            this.rtbStatus.Text = status;
        }

        public void UpdatePercentCompleted(string percentCompleteString, int percentValue)
        {
            this.lblPercent.Text = percentCompleteString;
            // ProgressBar.Value throws when set outside Minimum..Maximum, so the value is clamped
            // first; with the default 0..100 range, 120 shows as 100 and -5 as 0.
            this.pbrPercent.Value = Math.Max(this.pbrPercent.Minimum, Math.Min(this.pbrPercent.Maximum, percentValue));
        }

        public DialogResult DisplayPopUpOnCommLossOrLowDiskSpace(string CommunicationLoss, string PopUpTitle)
        {
            return MessageBox.Show(this, CommunicationLoss, PopUpTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public DialogResult DisplayPopUpOnStartTest(string msgString, string PopUpTitle)
        {
            return MessageBox.Show(this, msgString, PopUpTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public void DisplayMsgOnShowButtonClick(string dialogTitle, string instructionText, string okBtnText)
        {
            // The dialog is modal and is disposed on return; the OK button's DialogResult closes
            // it, and AcceptButton lets Enter close it as well.
            using (Form dialog = new Form { Text = dialogTitle, FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new System.Drawing.Size(420, 200), StartPosition = FormStartPosition.CenterParent })
            {
                Button ok = new Button { Text = okBtnText, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                // The Fill label is added before the Bottom button, so the button claims its strip
                // first and the label takes the remaining area.
                dialog.Controls.Add(new Label { Text = instructionText, Dock = DockStyle.Fill, Padding = new Padding(8) });
                dialog.Controls.Add(ok);
                dialog.AcceptButton = ok;
                dialog.ShowDialog(this);
            }
        }

        public DialogResult DisplayPopUpOnParsingFailure(string msgString, string PopUpTitle)
        {
            return MessageBox.Show(this, msgString, PopUpTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        /// <summary>
        /// The back button is available as the add-in's menu is: while no test runs.
        /// </summary>
        public void IPresenterEventPublisher_MenuBarStateRefreshRequested(object sender, EventArgs e)
        {
            // Asks the presenter on every refresh, so Back is enabled exactly when
            // IsFATAddinMenuAvailable reports true at that moment.
            this.SetBackButtonEnableORDisable(this.presenter.IsFATAddinMenuAvailable());
        }

        private void FATView_Load(object sender, EventArgs e)
        {
            // The designer leaves the texts empty; subscribers fill them in response to this
            // event.
            this.OnLoadUIPage?.Invoke();
        }

        private void BtnStart_Click(object sender, EventArgs e)
        {
            // Any state other than Start is treated as stop.
            if (this.buttonStatus == ButtonStatus.Start)
            {
                this.presenter.StartTest();
            }
            else
            {
                this.presenter.StopTest();
            }
        }

        private void BtnShow_Click(object sender, EventArgs e)
        {
            this.presenter.OnShowClick();
        }

        private void BtnBack_Click(object sender, EventArgs e)
        {
            this.presenter.OnBackButtonClick();
        }
    }
}
