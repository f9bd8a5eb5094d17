namespace Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// The presenter as the page calls it: the host's calls, the mode chosen and Start/Stop.
    /// </summary>
    public interface ITestPresenter
    {
        void SetModel(ITestModel testModel);

        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        void LoadUIPage();

        void Unload();

        void StartTest();

        void StopTest();

        /// <summary>
        /// The mode chosen: 0 none, 1 manual override, 2 purge verification.
        /// </summary>
        void GetTestMode(int TestMode);
    }
}
