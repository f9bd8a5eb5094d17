namespace Torlalor.INSITE.EngineFuelSupplyPumpOverrideTest
{
    /// <summary>
    /// TestPresenter has all of the functionalities to control instrumentation and
    /// all views as required for a test's requirements.
    /// </summary>
    public interface ITestPresenter
    {
        /// <summary>
        /// Start test
        /// </summary>
        void StartTest();

        /// <summary>
        /// Stop test
        /// </summary>
        void StopTest();

        /// <summary>
        /// Updates the UI when a tee style UI page
        /// is shown, for example when the user selects
        /// the test from the contents, or selects
        /// button or tab.
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Set's the model's reference
        /// </summary>
        /// <param name="testModel">Test Model</param>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// Updates the UI when a tee style UI page
        /// is closed, for example when the user selects
        /// a different test from the contents, or selects
        /// another button or tab.
        /// </summary>
        void Unload();

        /// <summary>
        /// This method is required for all Tee style tests.  This is the
        /// initial entry point for a test to initialize itself.  This
        /// method allows a test to initialize it's data object.
        /// </summary>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
    }
}
