using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using ECMTESTAPILib;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    [ComVisible(true)]
    [Guid("7869b017-e127-4164-8810-907f1ddc1744")]
    [ProgId("Torlalor.AftertreatmentDPFRegenerationAnalyzerView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [DesignerCategory("Form")]
    public sealed partial class TestView : ECMTestPage, IHelpInformation, IECMTestPageOperation2, IECMTestPageOperation, ITestView
    {
        /// <summary>
        /// The page talks to its presenter only through the events below; this field and the other
        /// services are held but not read here.
        /// </summary>
        private ITestPresenter presenter;
        private IErrorDisplay errorDisplay;
        private ILocalizedStringProvider stringProvider;
        private IContextSensitiveHelpProvider helpProvider;
        private object helper;
        private bool blnRunning;
        private bool blnCanExit;

        /// <summary>
        /// These Func events return a value to the page, so exactly one subscriber is expected for
        /// a meaningful answer.
        /// </summary>
        public event Func<bool> CanExitRequested;
        public event Func<bool> TestActiveRequested;

        public event Action OnStartTest;
        public event Action OnStopTest;
        public event Action LoadUIPage;
        public event Action UnloadUIPage;
        public event Action<ITestModel> SetModel;
        public event Action<string, IErrorDisplay, object> Initialize;

        /// <summary>
        /// The value comes from the first subscriber only as far as the delegate returns; with
        /// several subscribers only the last one's result is used.
        /// </summary>
        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // A null CanExitRequested counts as permission to exit, so the test can always be left
            // when no presenter has subscribed.
            vbCanExit = (CanExitRequested == null) || CanExitRequested();
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            // This always reports the test as active, whatever the state of blnRunning or
            // TestActiveRequested.
            return true;
        }

        void IECMTestPageOperation2.StartTest()
        {
        }
        void IECMTestPageOperation2.StopTest()
        {
        }

        /// <summary>
        /// The empty GUID is returned for help identity, so help lookups keyed on this value get no
        /// page-specific entry.
        /// </summary>
        Guid IHelpInformation.GUID => Guid.Empty;

        public void InitializeUI(string statusHeader, string monitorHeader)
        {
        }

        public void SetTitle(string title)
        {
        }

        public void SetSubtitle(string subTitle)
        {
        }

        public void ShowProgressBar()
        {
        }

        public void CloseProgressBar()
        {
        }

        public void ShowMarqueeProgressBar()
        {
        }

        public void UpdateStatusArea(string status)
        {
        }

        public DialogResult DisplayWarningMessage(string warningMsgContent, string warningMsgTitle)
        {
            // None is returned without showing anything, so callers must not read it as either
            // confirmation or refusal.
            return DialogResult.None;
        }

        public void WriteGridHeader(string parameter, string value, string unit)
        {
        }

        public void WriteTestResultsGridHeaders(string testResultHeader, string statusMessageHeader, string resultHeader)
        {
        }

        public void UpdatePercentCompleted(string percentCompleteString, int percentValue)
        {
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
        }

        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
        }

        public void PopulateTestResultsGrid(int row, Parameter_TestResults Result)
        {
        }

        public void AutosizeTestResultsGridRows()
        {
        }

        public void TogglePrintButtonState(bool bEnable)
        {
        }
    }
}
