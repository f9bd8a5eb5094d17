using Torlalor.INSITE.CNL.SpecialFeatures;
using System;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    /// <summary>
    /// This class is a view class used to display data to the User.
    /// </summary>
    public sealed partial class TestView :
        ECMTestPage,
        ITestView
    {
        /// <summary>
        /// The base constructor runs first so the test page infrastructure exists before any
        /// partial part adds controls.
        /// </summary>
        public TestView()
            : base()
        {
            this.InitializeComponent();
            this.presenter = new AftertreatmentDPFRegenerationAnalyzerPresenter(this);
        }

        private void OnSaveTestResult(object o, EventArgs s)
        {
        }

        /// <summary>
        /// Print prints the results grid through the presenter.
        /// </summary>
        private void OnPrintTestData(object o, EventArgs s)
        {
            this.presenter.Print(this.c1FlexGridTestResults);
        }

        /// <summary>
        /// The helper object arrives from the host as an untyped COM pointer: it is the test's
        /// model, which goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            this.helper = pUnkHelper;
            this.SetModel?.Invoke(this.GetDocument<ITestModel>(pUnkHelper));
        }

        protected override void DisplayHelp()
        {
        }

        /// <summary>
        /// The registry key path, the error display and the kernel go to the presenter.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            this.Initialize?.Invoke(regKeyPath, base.errorDisplay, this.Kernel);
        }

        protected override void StartTest()
        {
            this.OnStartTest?.Invoke();
        }

        protected override void StopTest()
        {
            this.OnStopTest?.Invoke();
        }

        protected override void UnLoad()
        {
            this.UnloadUIPage?.Invoke();
        }

        private void Page_OnLoad(object o, EventArgs s)
        {
            this.LoadUIPage?.Invoke();
        }

        /// <summary>
        /// Empties the results and faults grids (their header rows stay) and the progress.
        /// </summary>
        public void ClearGrid()
        {
            this.c1FlexGridTestResults.Rows.Count = 1;
            this.c1FlexGridFaults.Rows.Count = 1;
            this.progressBar.Value = 0;
            this.TogglePrintButtonState(false);
        }
    }
}
