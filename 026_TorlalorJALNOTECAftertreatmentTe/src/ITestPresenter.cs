namespace Torlalor.JALNOTEC.AftertreatmentTemperatureSensorTest
{
    /// <summary>
    /// ITestPresenter interface definitions.
    /// </summary>
    public interface ITestPresenter
    {
        /// <summary>
        /// Asks the model to start the test. StartTest returns the resulting TestState.
        /// </summary>
        void StartTest();

        /// <summary>
        /// Asks the model to stop the test.
        /// </summary>
        void StopTest();

        /// <summary>
        /// Initialize Method
        /// </summary>
        /// <param name="regKeyPath">Registry path</param>
        void Init(string regKeyPath,object errorDisplayValue, object kernel);

        /// <summary>
        /// LoadUIPage Method
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Sets the Test Model
        /// </summary>
        /// <param name="testModel"></param>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// Releases the page. Pairs with LoadUIPage.
        /// </summary>
        void Unload();
    }
}
