namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    using EcmTestStatus = Torlalor.INSITE.CylinderBankCutoutTest.TestStatus;

    /// <summary>
    /// The state of a test run: the cylinder cutout test status the ECM reports, the bank chosen,
    /// the pass mark and whether the run is complete.
    /// </summary>
    public class TestStatus
    {
        public TestStatus(EcmTestStatus status, BankSelectedForCutout selectedBankForCutout, TestPassResult testPassResult, bool isTestCompleted)
        {
            this.Status = status;
            this.SelectedBankForCutout = selectedBankForCutout;
            this.TestPassResult = testPassResult;
            this.IsTestCompleted = isTestCompleted;
        }

        public EcmTestStatus Status { get; private set; }

        public BankSelectedForCutout SelectedBankForCutout { get; private set; }

        public TestPassResult TestPassResult { get; private set; }

        public bool IsTestCompleted { get; private set; }
    }
}
