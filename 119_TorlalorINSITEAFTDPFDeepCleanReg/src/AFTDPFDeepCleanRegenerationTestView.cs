using Torlalor.INSITE.CNL;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.MessageLogger;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Torlalor.INSITE.AFTDPFDeepCleanRegenerationTest
{
    [ClassInterface(ClassInterfaceType.None)]
    [DesignerCategory("Form")]
    [Guid("3B5EA517-30F9-478A-9D35-AF4C33838C06")]
    [ProgId("Torlalor.AFTDPFDeepCleanRegenerationTestView.1")]
    [ComVisible(true)]
    public sealed partial class AFTDPFDeepCleanRegenerationTestView : ECMTestPage, IHelpInformation, ECMTESTAPILib.IECMTestPageOperation2, ECMTESTAPILib.IECMTestPageOperation, IAFTDPFDeepCleanRegenerationTestView
    {
        private IAFTDPFDeepCleanRegenerationTestPresenter aftDPFDeepCleanRegenerationTestPresenter;
        private IErrorDisplay errorDisplay;
        private IContextSensitiveHelpProvider contextSensitiveHelpProvider;

        public event Func<bool> ExecuteCallbackForCanExitTest;
        public event Func<bool> ExecuteCallbackForIsTestActive;
        public event Action OnStartTest;
        public event Action OnStopTest;
        public event Action LoadUIPage;
        public event Action Unload;
        public event Action<IAFTDPFDeepCleanRegenerationTestModel> SetModel;
        public event Action<string, IErrorDisplay, object> OnInit;

        /// <summary>
        /// View constructor
        /// </summary>
        public AFTDPFDeepCleanRegenerationTestView()
        {
            InitializeComponent();
            Load += new EventHandler(ViewLoadComplete);
        }

        #region IECMTestPageOperation2 Methods
        void ECMTESTAPILib.IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // The framework asks whether it may exit, while the callback reports whether exit must
            // be blocked, so its answer is inverted here; a callback returning true keeps the test
            // page open. With no subscriber this throws NullReferenceException.
            vbCanExit = !ExecuteCallbackForCanExitTest();
        }

        bool ECMTESTAPILib.IECMTestPageOperation2.IsTestActive()
        {
            return ExecuteCallbackForIsTestActive();
        }

        /// <summary>
        /// The base class routes start and stop through its overridden StartTest and StopTest, so
        /// these interface members stay empty.
        /// </summary>
        void ECMTESTAPILib.IECMTestPageOperation2.StartTest() { }
        void ECMTESTAPILib.IECMTestPageOperation2.StopTest() { }
        #endregion

        #region IHelpInformation Members
        /// <summary>
        /// Returns the unique GUID for this com obect
        /// </summary>
        Guid IHelpInformation.GUID => Guid.Empty;
        #endregion

        #region IAFTDPFDeepCleanRegenerationTestView Methods
        private void ViewLoadComplete(object o, EventArgs s)
        {
            // LoadUIPage is raised only after the form has loaded, so the presenter can touch its
            // controls by then.
            LoadUIPage();
        }

        /// <summary>
        /// Inherited from the view interface.
        /// </summary>
        public void InitializeUI(string statusHeader)
        {
            this.RecordsGroupBox.Text = statusHeader;
        }

        /// <summary>
        /// Inherited from the view interface.
        /// </summary>
        public void DisplayCautionMessage(string cautionMessage, string cautionMessageHeader)
        {
            // The caution opens the records, under its header.
            this.UpdateStatusArea(cautionMessageHeader + Environment.NewLine + cautionMessage + Environment.NewLine + Environment.NewLine);
        }

        /// <summary>
        /// Inherited from the view interface.
        /// </summary>
        public DialogResult DisplayWarningMessage(string warningMessage, string warningHeader)
        {
            return System.Windows.Forms.MessageBox.Show(this, warningMessage, warningHeader, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
        }

        /// <summary>
        /// Inherited from the view interface.
        /// </summary>
        public void SetTitle(string title)
        {
            this.Text = title;
            this.TitleLabel.Text = title;
        }

        /// <summary>
        /// Inherited from the view interface.
        /// </summary>
        public void SetSubtitle(string subTitle)
        {
            this.SubtitleLabel.Text = subTitle;
        }

        /// <summary>
       /// Inherited from the view interface.
       /// </summary>
        public void UpdateStatusArea(string status)
        {
            // The presenter reports from its monitor thread as well.
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)delegate { this.UpdateStatusArea(status); });
                return;
            }

            this.RecordTextBox.AppendText(status ?? string.Empty);
            // Placing the caret at the end lets ScrollToCaret bring the newest text into view.
            this.RecordTextBox.Select(this.RecordTextBox.Text.Length, 0);

            // Make it visible
            if (!this.RecordTextBox.Focused)
            {
                this.RecordTextBox.ScrollToCaret();
            }

            // Remove "Unknown" characters from the rich text box
            if (this.RecordTextBox.Text.Contains("?"))
            {
                // Only the first "?" in the whole text is removed on each call, and a question
                // mark the status text really contained is deleted the same way as an unknown
                // character.
                this.RecordTextBox.SelectionStart = this.RecordTextBox.Text.IndexOf("?");
                this.RecordTextBox.SelectionLength = 1;
                this.RecordTextBox.SelectedText = "";
            }

            // Forces a repaint now, so the text shows even while the UI thread is busy with a long
            // step.
            this.RecordTextBox.Update();
        }


        /// <summary>
        /// Inherited from the view interface
        /// </summary>
        public void EnableProgressBar()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)this.EnableProgressBar);
                return;
            }

            this.Progress.Visible = true;
            this.Progress.Style = ProgressBarStyle.Marquee;
            this.Progress.MarqueeAnimationSpeed = 30;

        }

        /// <summary>
        /// Inherited from the view interface
        /// </summary>
        public void DisableProgressBar()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)this.DisableProgressBar);
                return;
            }

            this.Progress.Visible = false;
            this.Progress.Style = ProgressBarStyle.Blocks;
            // Speed 0 stops the marquee timer; the style goes back to Blocks so the next
            // EnableProgressBar starts from a known state.
            this.Progress.MarqueeAnimationSpeed = 0;
        }
        #endregion

        #region Test Event Handlers
        protected override void SetHelper(object pUnkHelper)
        {
#if DEEPCLEAN_LEFT_OUT // written against a helper adapter and a registry path that no part has; the host gives the helper before Init
            // The presenter subscribes to OnInit in its constructor, which runs in Init, so
            // SetHelper must come after Init or this call throws. errorDisplay is also only
            // assigned in Init and is passed along as it stands.
            OnInit(RegistryPath, errorDisplay, new HelperAdapter(pUnkHelper, null));
#else
            // The helper is the test's model: Init hands it to the presenter it makes.
#endif
        }

        /// <summary>
        /// Inherited from ECMTestPage
        /// </summary>
        protected override void DisplayHelp()
        {
            // The help provider is made by the application layer left out of Init: without it the page
            // shows no help.
            contextSensitiveHelpProvider?.ShowHelp(this);
        }

        protected override void Init(string regKeyPath)
        {
#if DEEPCLEAN_LEFT_OUT // written against an application layer (a virtual ECM application, test logger, product manager,
            // system configuration, aftertreatment cycles, a help provider and the base's view model), a presenter made over it and
            // a model singleton (Instance), that exist in no part; the model is the host's helper
            ECMApplication virtualECM = new ECMApplication();
            ITestLogger log = new TestLogger();
            IProductManager productManager = new ProductManager(log);
            SystemConfiguration systemConfiguration = new SystemConfiguration(productManager);
            errorDisplay = new ErrorDisplay(log);
            IAftertreatmentCycles aftertreatmentCycles = new AftertreatmentCycles(virtualECM, log);
            aftDPFDeepCleanRegenerationTestPresenter = new AFTDPFDeepCleanRegenerationTestPresenter(this, virtualECM, errorDisplay, systemConfiguration, aftertreatmentCycles);
            // The presenter has to exist before this line, since SetModel has no subscriber until
            // the presenter is created.
            this.SetModel(AFTDPFDeepCleanRegenerationTestModel.Instance);
            contextSensitiveHelpProvider = new InSiteHelpProvider(this.Name, this.Site);

            // Prevents designer crash
            if (!DesignMode)
            {
                // Reading the configuration file through the virtual ECM fails at design time, so
                // help keeps its default directory inside the designer.
                string inifile = base.ViewModel.VirtualEcm.InsiteSettingsInterface.InitialConfigurationFile;
                string configDir = base.ViewModel.VirtualEcm.ResolveWorkspaceResource(inifile);                
                contextSensitiveHelpProvider.SetHelpDirectory(configDir);
            }
#else
            // The presenter listens to the page's events: it gets the helper, the test's model, and
            // the host's error display and kernel.
            aftDPFDeepCleanRegenerationTestPresenter = new AFTDPFDeepCleanRegenerationTestPresenter(this);
            this.SetModel(GetDocument<IAFTDPFDeepCleanRegenerationTestModel>(Helper));
            errorDisplay = base.errorDisplay;
            OnInit(regKeyPath, errorDisplay, Kernel);
#endif
        }

        protected override void StartTest()
        {
            OnStartTest();
        }

        protected override void StopTest()
        {
            // Close the test execution by triggering the stop event
            OnStopTest();
        }

        protected override void UnLoad()
        {
            Unload();
        }
        #endregion

        #region Enable IContextSensitiveHelp Overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
