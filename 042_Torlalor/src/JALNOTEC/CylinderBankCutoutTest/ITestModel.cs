namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    using System;

    /// <summary>
    /// The test's logic on the ECM as its presenter drives it.
    /// </summary>
    public interface ITestModel
    {
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Raised for an operation the ECM did not run.
        /// </summary>
        event EventHandler<RunOperationEventArgs> RunOperationCompleted;

        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        event EventHandler<DeactivateTestStatusUpdatedEventArgs> DeactivateTestStatusUpdated;

        event EventHandler<MaskOverrideStatusUpdatedEventArgs> MaskOverrideStatusUpdated;

        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        TestAnswers TestAnswer { get; set; }

        /// <summary>
        /// The state of the run: status, bank, pass mark, completion.
        /// </summary>
        TestStatus TestResult { get; }

        bool IsCommunicatingWithECM();

        /// <summary>
        /// Reads a token once: OperationSuccess and its value, or the code of the failure.
        /// </summary>
        int MonitorReadOnlyValue(string token, out int value);

        /// <summary>
        /// Reads a token once, a failure reported: its value as the bank it names.
        /// </summary>
        BankSelectedForCutout MonitorValue(string token, out int value);

        void TestStart(bool wiresFromHarnessMayBeLoose, bool thermalManagementIsTurnedOff);

        void StopTest();

        void InitialStatusUpdate(BankSelectedForCutout bank);

        void DeactivateCynliderCutout(int cylindersSelectedForCutout);

        void MaskOverrideCylinderCutout(int cylindersSelectedForCutout);
    }
}
