namespace Torlalor.JALNOTEC.WastegateControlValveOverrideTest
{
    /// <summary>
    /// Its members match the ITestView events OnStartTest, OnStopTest, LoadUIPage, UnloadUIPage,
    /// SetModel and Initialize.
    /// </summary>
    public interface ITestPresenter
    {
        void StartTest();

        void StopTest();

        /// <summary>
        /// Initialize and load test view
        /// </summary>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Load test View
        /// </summary>
        void LoadUIPage();

        void SetModel(ITestModel testModel);

        void Unload();
    }
}
