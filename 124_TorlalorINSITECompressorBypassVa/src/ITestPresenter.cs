namespace Torlalor.INSITE.CompressorBypassValveOverrideTest
{
    /// <summary>
    /// Defines required interactions with the Compressor Bypass Valve Override Test Presenter.
    /// </summary>
    public interface ITestPresenter
    {
        #region Methods

        /// <summary>
        /// Starts the test.
        /// </summary>
        void StartTest();

        /// <summary>
        /// Stops the test.
        /// </summary>
        void StopTest();

        /// <summary>
        /// Initializes the Presenter instance.
        /// </summary>
        /// <param name="regKeyPath">Registry Key Path</param>
        /// <param name="errorDisplayValue">Error Display Message.</param>
        /// <param name="kernel">Kernel Object</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Loads UI page.
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Sets up the presenter with a model.
        /// </summary>
        /// <param name="testModel">Test Model object.</param>
        void SetModel(ITestModel testModel);
        /// <summary>
        /// Unloads execution.
        /// </summary>
        void Unload();
        #endregion
    }
}
