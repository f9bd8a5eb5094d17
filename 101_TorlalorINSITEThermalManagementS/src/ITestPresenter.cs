namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// Defines the contract for the test presenter controlling the interaction
    /// between the test view and model.
    /// </summary>
    public interface ITestPresenter
    {
        #region Public Methods

        /// <summary>
        /// Starts the test sequence.
        /// </summary>
        void StartTest();

        /// <summary>
        /// Stops the test sequence.
        /// </summary>
        void StopTest();

        /// <summary>
        /// Initializes the presenter with registry settings, error display, and kernel.
        /// </summary>
        /// <param name="regKeyPath">Registry key path for settings.</param>
        /// <param name="errorDisplayValue">Error display object.</param>
        /// <param name="kernel">Kernel object.</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Loads the UI page for the test.
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Sets the model to be used by the presenter.
        /// </summary>
        /// <param name="testModel">The model instance.</param>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// Cleans up resources and unsubscribes events for the presenter.
        /// </summary>
        void Unload();

        /// <summary>
        /// Validate a input value
        /// </summary> 
        bool Validate(int inputValue);

        /// <summary>
        /// Changes the "Start" button state.
        /// </summary>
        /// <param name="state">True to enable, false to disable</param>
        void ChangeStartButtonState(bool state);
        #endregion Public Methods
    }
}
