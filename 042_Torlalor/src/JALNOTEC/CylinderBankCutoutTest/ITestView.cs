namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    using System;

    /// <summary>
    /// The page of the cylinder bank cutout test as its presenter drives it.
    /// </summary>
    public interface ITestView
    {
        event EventHandler StartTestRequested;

        event EventHandler StopTestRequested;

        event EventHandler DeactivateCylinderCutoutRequested;

        event EventHandler MaskOverrideCylinderCutoutRequested;

        /// <summary>
        /// The user chose a bank.
        /// </summary>
        event EventHandler CynliderCutOutBankSelected;

        /// <summary>
        /// False while the test runs: the shell may not leave the page.
        /// </summary>
        bool ShowTabPages { set; }

        StringTokens MessageToDisplay { set; }

        BankSelectedForCutout BankSelectionForTestStart { get; set; }

        /// <summary>
        /// The position of the chosen bank in the page's list of banks (0 for bank 1), -1 for none.
        /// </summary>
        int CylindersSelectedForCutout { get; }

        StringTokens DeactivateBankCutoutTestResult { set; }

        StringTokens MaskOverrideTestResult { set; }

        TestAnswers SelectedQuestion { get; }

        bool IsPreTestCautionVerified { get; }

        bool WiresFromHarnessMayBeLoose { get; set; }

        bool ThermalManagementIsTurnedOff { get; set; }

        bool IsDeactivateConfirmationVerified { get; }

        void InitView();

        void StartTest();

        void StopTest(TestResult result);

        void ShowErrorMessage(ErrorType errorType, StringTokens errorID);

        void ShowSummaryDialogue();

        void ShowPreparationDialog(bool verified);

        /// <summary>
        /// Offers the sub-tests while the test runs and a bank is chosen.
        /// </summary>
        void EnableCutOutTestsBasedOnSelection();

        void CylinderCutoutTestStatusUpdate(TestStatus status);

        void TestPass(TestPassResult result);

        void UpdateMonitorValue(string parameterId, string value);

        void ClearMonitorValueDisplay();
    }
}
