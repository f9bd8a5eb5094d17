namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    /// <summary>
    /// Contract the screen and model are driven through; the view raises its events and the
    /// controller answers them.
    /// </summary>
    public interface ITestController
    {
        /// <summary>
        /// Parameterless, so the controller has to take the TIS ids from the view or its own state.
        /// </summary>
        void StartTest();

        void StopTest();

        /// <summary>
        /// Initialization
        /// </summary>
        /// <param name="regKeyPath">Provides the registry key for Controller to retrive value from registry</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
        /// <summary>
        /// Load the host loader
        /// </summary>
        void LoadUIPage();
        /// <summary>
        /// Set the Test Model 
        /// </summary>
        /// <param name="testModel"> Test Model</param>
        void SetModel(ITestModel testModel);
        void Unload();
        /// <summary>
        /// The flag sets the button state shown when the test reaches the stopped state.
        /// </summary>
        void DisplayStoppedState(bool buttonState);

        /// <summary>
        /// Works out which TIS ids the selected test is to run on.
        /// </summary>
        void CheckTisIdForSelectedTest();

        /// <summary>
        /// The TIS id comes in as a string here, while the model uses int keys.
        /// </summary>
        string GetSupportedTisDisplayName(string tisID);
    }
}
