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
        }

        private void OnSaveTestResult(object o, EventArgs s)
        {
        }

        private void OnPrintTestData(object o, EventArgs s)
        {
        }

        /// <summary>
        /// The helper object arrives from the host as an untyped COM pointer and is left unused.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
        }

        protected override void DisplayHelp()
        {
        }

        /// <summary>
        /// The registry key path is accepted but not read, so no settings load at initialization.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
        }

        protected override void StartTest()
        {

        }

        protected override void StopTest()
        {

        }

        protected override void UnLoad()
        {

        }

        private void Page_OnLoad(object o, EventArgs s)
        {
        }

        public void ClearGrid()
        {
        }
    }
}
