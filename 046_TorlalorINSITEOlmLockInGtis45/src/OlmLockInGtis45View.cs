/*
 * Shows the lock-in's logic on the page. SetHelper takes the logic from the helper and subscribes
 * to its three events, Init states in the status box whether the ECM supports the test, StartTest
 * and StopTest pass straight through, and UnLoad removes the subscriptions. The handlers write the
 * operating mode label and the status box.
 */
using System;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.OlmLockInGtis45
{
    /// <summary>
    /// The lock-in's page: the engine operating mode the ECM reports and a status box; the shell
    /// starts and stops the lock-in through the page's test operations.
    /// </summary>
    [Guid("F0EDD820-EF22-4cee-A368-B177F8B2DBB4")]
    [ComVisible(true)]
    [ProgId("Torlalor.OlmLockInView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class OlmLockInGtis45View : ECMTestPage
    {
        private IOlmLockInGtis45Logic logic;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public OlmLockInGtis45View()
        {
            this.InitializeComponent();
        }

        protected override void SetHelper(object pUnkHelper)
        {
            // Every other member uses logic without a null check, so the host must call SetHelper
            // first.
            this.logic = this.GetDocument<IOlmLockInGtis45Logic>(pUnkHelper);
            this.logic.OperatingModeUpdated += this.OnOperatingModeUpdated;
            this.logic.ErrorOccurred += this.OnErrorOccurred;
            this.logic.TestStopped += this.OnTestStopped;
        }

        protected override void Init(string regKeyPath)
        {
            // This text stays until StartTest, an error or a stop replaces it.
            this.rtbStatus.Text = this.logic.IsTestSupported() ? "Press Start to lock the engine in open loop mode." : "This ECM does not support the open loop mode lock-in.";
        }

        protected override void UnLoad()
        {
            // The same three handlers are removed, so after UnLoad the logic's events no longer
            // reach this page.
            this.logic.OperatingModeUpdated -= this.OnOperatingModeUpdated;
            this.logic.ErrorOccurred -= this.OnErrorOccurred;
            this.logic.TestStopped -= this.OnTestStopped;
        }

        protected override void StartTest()
        {
            this.rtbStatus.Text = "Open loop mode lock-in started.";
            this.logic.StartTest();
        }

        protected override void StopTest()
        {
            this.logic.StopTest();
        }

        private void OnOperatingModeUpdated(object sender, OperatingModeUpdatedEventArgs e)
        {
            this.lblOperatingModeValue.Text = e.OperatingMode.ToString();
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            // Each error replaces any earlier status text rather than adding to it.
            this.rtbStatus.Text = "Error: " + e.ErrorCode;
        }

        private void OnTestStopped(object sender, EventArgs e)
        {
            this.rtbStatus.Text = "Open loop mode lock-in stopped.";
        }
    }
}
