namespace Torlalor.JALNOTEC.FuelMeteringValveInjectorOverride
{
    /// <summary>
    /// Provides an interface for the test's presenter.
    /// </summary>
    public interface ITestPresenter
    {
        /// <summary>
        /// Starts the test.
        /// </summary>
        void StartTest();

        /// <summary>
        /// Stops the test.
        /// </summary>
        void StopTest();

        /// <summary>
        /// Sets up the model to be used by the presenter.
        /// </summary>
        /// <param name="testModel">The model that should be used with the presenter.</param>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// Initializes the presenter.
        /// </summary>
        /// <param name="regKeyPath"></param>
        /// <param name="errorDisplayValue"></param>
        /// <param name="kernel"></param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Initializes UI based on data parameters needed for UI setup
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Cleanup of UI components, tasks, and resources that are running before exiting application
        /// </summary>
        void Unload();

        /// <summary>
        /// Used to enable/disable the Start button on the View
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="state"></param>
        void SetStartButtonState(object sender, StartStatusArgs state);

        /// <summary>
        /// Read-only through this contract: code holding an ITestPresenter can read the injector
        /// count but cannot set it.
        /// </summary>
        int NumOfInjectors { get; }
    }
}
