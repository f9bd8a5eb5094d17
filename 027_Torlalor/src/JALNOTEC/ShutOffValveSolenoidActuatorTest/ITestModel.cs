namespace Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// The test's logic as the presenter calls it.
    /// </summary>
    public interface ITestModel
    {
        /// <summary>
        /// Where the model's events are raised, on the page's thread.
        /// </summary>
        TestEventPublisher EventPublisher { get; }

        TestState State { get; }

        /// <summary>
        /// The mode chosen, by its label ("Manual override", "Purge verification"); empty for none.
        /// </summary>
        string TestMode { get; set; }

        /// <summary>
        /// Whether the ECM lets the test run (TST_FDSS_TEST_STATUS_S_TESTENABLE).
        /// </summary>
        bool TestEnable { get; }

        void SetRegKeyPath(string regKeyPath);

        void Init(object kernel);

        /// <summary>
        /// Reads the monitor parameters and the test enable from the ECM, reports them and follows
        /// them from then on.
        /// </summary>
        void GetParameterFromDevcie();

        /// <summary>
        /// 1 while the ECM answers (the key is on), else 0.
        /// </summary>
        int IsKeyOn();

        /// <summary>
        /// Starts the test in the mode given (1 manual override, 2 purge verification).
        /// </summary>
        void StartTest(int testMode);

        void StopTest();

        void Unload();

        /// <summary>
        /// Copies the last run's result file to the PC's export folder; false when there is none or
        /// it could not be copied.
        /// </summary>
        bool CopyFilesFromMachineToDevicePC();

        /// <summary>
        /// The test's text of the key (a text's name or a monitor parameter's token).
        /// </summary>
        string GetString(string key);
    }
}
