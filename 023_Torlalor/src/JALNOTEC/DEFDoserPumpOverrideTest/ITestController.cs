using Torlalor.JALNOTEC.CNL.Errors;

namespace Torlalor.JALNOTEC.DEFDoserPumpOverrideTest
{
    /// <summary>
    /// Interface for the Test Controller
    /// </summary>
    public interface ITestController
    {
        /// <summary>
        /// Starts the Test
        /// </summary>
        void StartTest();

        /// <summary>
        /// Stops the Test
        /// </summary>
        void StopTest();

        /// <summary>
        /// Initializes Controller
        /// </summary>
        /// <param name="regKeyPath">Module Specific Registry Key Path</param>
        /// <param name="errorDisplayValue">Default value to display</param>
        /// <param name="kernel">Jalnotec kernel</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Loads the UI page
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Sets the test model
        /// </summary>
        /// <param name="testModel">test model</param>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// To check TIS ID is aviable
        /// </summary>
        void CheckTisIdForSelectedTest();

        /// <summary>
        /// Unload all controllers
        /// </summary>
        void Unload();

        /// <summary>
        /// Gets the supported TIS display name
        /// </summary>
        /// <param name="tisID">TIS ID</param>
        string GetSupportedTisDisplayName(string tisID);
        
        /// <summary>
        /// Display stopped test and allows when any change
        /// </summary>
        /// <param name="buttonState">state of the show button</param>
        void DisplayStoppedState(bool buttonState);

    }
}
