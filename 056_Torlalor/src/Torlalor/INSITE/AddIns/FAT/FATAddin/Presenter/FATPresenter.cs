using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CONMANEVENTSLib;
using Torlalor.INSITE.CNL.AddInFramework.PresenterInterfaces.ConMan;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.FAT;

namespace Torlalor.INSITE.AddIns.FAT.FATAddin.Presenter
{
    /// <summary>
    /// Joins the factory test's page, its model and the configured sequence: the page shows the
    /// product, ESN and ECM code read from the ECM; Start (confirmed) runs the product's sequence,
    /// Stop ends it; the sequence's progress, failures and result are shown. The back button and
    /// the add-in's menu are available while no test runs.
    /// </summary>
    public class FATPresenter : IFATPresenter, IPresenterEventPublisher, IConManPresenter
    {
        /// <summary>The sample configuration, beside the add-in's assembly.</summary>
        public const string ConfigFileName = "FATConfiguration.json";

        /// <summary>The ECM's parameters that name the product, its ECM code and the engine.</summary>
        internal const string ProductIdParameter = "FAT_PRODUCT_ID";
        internal const string ECMCodeParameter = "FAT_ECM_CODE";
        internal const string EsnParameter = "FAT_ENGINE_SERIAL_NUMBER";

        private readonly IFATView view;
        private IFATModel model;
        private IJSONConfigFileExecuter executer;
        private IErrorDisplay errorDisplay;
        private string productId;
        private string esn;
        private string failure;
        private bool isRunning;

        public FATPresenter(IFATView view)
        {
            this.view = view;
            this.view.SetPresenter(this);
            this.view.SetModel += this.SetModel;
            this.view.OnInit += (regKeyPath, errorDisplay, kernel) =>
            {
                this.errorDisplay = errorDisplay;
                this.Kernel = kernel;
                this.InitApplication(kernel);
            };
            this.view.OnLoadUIPage += this.LoadUIPage;
            this.view.OnUnload += this.Unload;
        }

        public event EventHandler MenuBarStateRefreshRequested;

        public object Kernel { get; set; }

        public void SetModel(IFATModel fatModel)
        {
            this.model = fatModel;
            this.model.ErrorOccurred += this.OnErrorOccurred;
            string folder = Path.GetDirectoryName(new Uri(typeof(FATPresenter).Assembly.CodeBase).LocalPath);
            this.executer = new JSONConfigFileExecuter(this.model, Path.Combine(folder, ConfigFileName), (ISynchronizeInvoke)this.view);
            this.executer.StatusUpdated += this.OnStatusUpdated;
            this.executer.StopTest += this.OnTestStopped;
            this.executer.TestCompleted += this.OnTestCompleted;
            this.executer.PercentageUpdated += (sender, e) => this.OnPercentUpdate(e.PercentValue);
            this.executer.AbortTest += this.OnTestAborted;
            this.executer.ConnectionLoss += this.OnConnectionLoss;
            this.executer.ParsingFailed += this.OnParsingFailed;
        }

        public void InitApplication(object application)
        {
            this.model.Initialize(this.Kernel, application);
        }

        /// <summary>
        /// The page's texts, and the product, ECM code and ESN read from the ECM.
        /// </summary>
        public void LoadUIPage()
        {
            this.view.SetTitle(Text("Title"), Text("FormTitle"));
            this.view.SetSubtitle(Text("Subtitle"));
            this.view.SetInstructionTitle(Text("InstructionTitle"));
            this.view.SetInstructions(Text("Instructions"));
            this.view.SetShowText(Text("Show"));
            this.view.SetStatusTitle(Text("StatusTitle"));
            this.view.SetBackButtonText(Text("Back"));
            this.view.UpdatePercentCompleted("0 %", 0);
            this.model.MapParameterIdWithName();
            StringBuilder status = new StringBuilder();
            this.productId = this.Show(ProductIdParameter, status);
            this.model.ECMCode = this.Show(ECMCodeParameter, status);
            this.esn = this.Show(EsnParameter, status);
            this.view.UpdateStatusArea(status.ToString().TrimEnd());
            this.SetStoppedState(true);
            this.view.SetStartButtonEnable(this.model.isECMConnected());
            this.view.DisplayFATUI();
        }

        public bool IsFATAddinMenuAvailable()
        {
            return !this.isRunning && this.model != null && this.model.isECMConnected();
        }

        /// <summary>
        /// Opens the page once the user has read the note shown before it.
        /// </summary>
        public void ShowFATAddin()
        {
            if (this.IsFATAddinMenuAvailable() && this.view.DisplayPopUpBeforeLoadingUI(Text("BeforeLoading"), Text("PopUpTitle")) == DialogResult.OK)
            {
                this.LoadUIPage();
            }
        }

        /// <summary>
        /// Runs the product's sequence once the user confirms; refused without the ECM or with the
        /// log's disk low on space.
        /// </summary>
        public void StartTest()
        {
            if (this.isRunning)
            {
                return;
            }

            if (!this.model.isECMConnected())
            {
                this.view.UpdateStatusArea(Text("NotConnected"));
                return;
            }

            if (this.model.CheckForLowDiskSpace())
            {
                this.view.DisplayPopUpOnCommLossOrLowDiskSpace(Text("LowDiskSpace"), Text("PopUpTitle"));
                return;
            }

            if (this.view.DisplayPopUpOnStartTest(Text("StartQuestion"), Text("PopUpTitle")) != DialogResult.Yes)
            {
                return;
            }

            this.SetStoppedState(false);
            this.failure = null;
            this.view.UpdateStatusArea(Text("Running"));
            this.view.UpdatePercentCompleted("0 %", 0);
            this.executer.IsStopButtonClicked = false;
            this.executer.ExecuteTestSequences(this.productId, this.esn);
        }

        /// <summary>
        /// Asks the sequence to stop; it ends at its next step. An abort (the ECM lost, the page
        /// closed) shows the test stopped at once.
        /// </summary>
        public void StopTest(bool isAbortRequired = false)
        {
            if (!this.isRunning)
            {
                return;
            }

            this.executer.IsStopButtonClicked = true;
            if (isAbortRequired)
            {
                this.SetStoppedState(true);
                this.view.UpdateStatusArea(Text("Aborted"));
            }
        }

        public void OnShowClick()
        {
            this.view.DisplayMsgOnShowButtonClick(Text("InstructionTitle"), Text("InstructionsDetail"), Text("Ok"));
        }

        public void OnPercentUpdate(int percentValue)
        {
            this.view.UpdatePercentCompleted(percentValue.ToString(CultureInfo.InvariantCulture) + " %", percentValue);
        }

        public void ECMConnectionEstablished(string connectionId, ConnectionStatusEnum status)
        {
            if (status == ConnectionStatusEnum.CONNECTION_CONNECTED)
            {
                this.model.SetConnectionId(int.Parse(connectionId, CultureInfo.InvariantCulture));
                this.view.SetStartButtonEnable(true);
                this.MenuBarStateRefreshRequested?.Invoke(this, EventArgs.Empty);
            }
        }

        public void ECMConnectionTerminated(string connectionId)
        {
            this.StopTest(true);
            this.view.SetStartButtonEnable(false);
            this.MenuBarStateRefreshRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Leaves the page (while no test runs).
        /// </summary>
        public void OnBackButtonClick()
        {
            if (!this.isRunning)
            {
                this.model.DisconnectEngineeringConnection();
                this.view.DisableUI();
            }
        }

        /// <summary>
        /// The start button starts (stopped) or stops (running); the menu's state follows.
        /// </summary>
        public void SetStoppedState(bool state)
        {
            this.isRunning = !state;
            this.view.SetButtonTextAndStatus(state ? Text("Start") : Text("Stop"), state ? ButtonStatus.Start : ButtonStatus.Stop);
            this.MenuBarStateRefreshRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The page closes: a running sequence is stopped and ended.
        /// </summary>
        public void Unload()
        {
            if (this.executer == null)
            {
                return;
            }

            this.StopTest(true);
            this.executer.Unload();
            this.executer = null;
            this.model.ErrorOccurred -= this.OnErrorOccurred;
        }

        private static string Text(string key)
        {
            return FATResources.ResourceManager.GetString(key, CultureInfo.CurrentUICulture) ?? key;
        }

        /// <summary>
        /// Adds the parameter's name and value to the text; its value.
        /// </summary>
        private string Show(string name, StringBuilder text)
        {
            ParameterDisplayInfo info = this.model.GetParameterDisplayInfo(this.model.GetParameterID(name).ToString(CultureInfo.InvariantCulture));
            text.AppendLine(info.DisplayName + ": " + info.ValueText);
            return info.ValueText;
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            this.errorDisplay.ShowError(e.Error);
        }

        private void OnStatusUpdated(object sender, FATStatusUpdatedEventArgs e)
        {
            this.failure = Text(Convert.ToString(e.StatusId, CultureInfo.InvariantCulture));
            this.view.UpdateStatusArea(this.failure);
            if (e.IsStopRequired)
            {
                this.SetStoppedState(true);
            }
        }

        private void OnTestStopped(object sender, FATTestCompletedEventArgs e)
        {
            this.SetStoppedState(true);
            this.view.UpdateStatusArea(Text(e.IsPass ? "Passed" : "Failed") + (this.failure == null ? string.Empty : "\n" + this.failure));
        }

        private void OnTestCompleted(object sender, FATTestCompletedEventArgs e)
        {
            this.OnTestStopped(sender, e);
        }

        private void OnTestAborted(object sender, EventArgs e)
        {
            if (this.isRunning)
            {
                this.SetStoppedState(true);
                this.view.UpdateStatusArea(Text("Stopped"));
            }
        }

        private void OnConnectionLoss(object sender, FATCommunicationLossEventArgs e)
        {
            this.StopTest(true);
            this.view.DisplayPopUpOnCommLossOrLowDiskSpace(Text("CommunicationLoss"), Text("PopUpTitle"));
        }

        private void OnParsingFailed(object sender, EventArgs e)
        {
            this.SetStoppedState(true);
            this.view.UpdateStatusArea(Text("ParsingFailure"));
            this.view.DisplayPopUpOnParsingFailure(Text("ParsingFailure"), Text("PopUpTitle"));
        }
    }
}
