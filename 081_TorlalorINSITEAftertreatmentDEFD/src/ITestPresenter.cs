namespace Torlalor.INSITE.AftertreatmentDEFDoserAccuracyTest
{
    /// <summary>
    /// Defines the presenter of the DEF Doser Accuracy Test
    /// </summary>
    public interface ITestPresenter
    {
        /// <summary>
        /// Starts the test
        /// </summary>
        void StartTest();

        /// <summary>
        /// Stops the test
        /// </summary>
        void StopTest();

        /// <summary>
        /// Initializes the presenter
        /// </summary>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Loads the UI page
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Sets the model used by the presenter
        /// </summary>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// Unloads the presenter
        /// </summary>
        void Unload();
    }
}
