using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    /// <summary>
    /// ITestController for AFT DEF System leak test
    /// </summary>
    public interface ITestController
    {
        /// <summary>
        /// StartTest method is for performing test operation
        /// </summary>
        void StartTest();

        /// <summary>
        /// StopTest method is to stop the test
        /// </summary>
        void StopTest();

        /// <summary>
        /// Init method helps to initialize registry key path and others
        /// </summary>
        /// <param name="regKeyPath"></param>
        /// <param name="errorDisplayValue"></param>
        /// <param name="kernel"></param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// LoadUIPage method for loading the UI
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// SetModel method helps to instantiate the ITestModel model
        /// </summary>
        /// <param name="testModel"></param>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// CheckTisIdForSelectedTest method to check TIS Id for slected test
        /// </summary>
        void CheckTisIdForSelectedTest();

        /// <summary>
        /// Unload method to unload the UI page
        /// </summary>
        void Unload();

        /// <summary>
        /// GetSupportedTisDisplayName for getting TIS ID
        /// </summary>
        /// <param name="tisID"></param>
        /// <returns>TIS IDs</returns>
        string GetSupportedTisDisplayName(string tisID);

        /// <summary>
        /// DisplayStoppedState method to diispaly start/Stop button status
        /// </summary>
        /// <param name="buttonState"></param>
        void DisplayStoppedState(bool buttonState);

        /// <summary>
        /// Has no arguments or return value, so whatever happens when the countdown ends has to be
        /// carried out through the view and model. It is a separate entry point from StopTest, so a
        /// timed end and a technician's stop can be handled differently.
        /// </summary>
        void TimerReachedToZero();
    }
}
