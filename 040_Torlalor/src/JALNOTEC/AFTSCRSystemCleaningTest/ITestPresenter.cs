using Torlalor.JALNOTEC.CNL.Errors;

namespace Torlalor.JALNOTEC.AFTSCRSystemCleaningTest
{
    /// <summary>
    /// Coordinating component for the test responsible for reacting to pressing of start and stop
    /// buttons to initiate starting and stopping the test, responding to events raised by the model
    /// to update the view and reacting to control state changes to notify the test the current re-enable state.
    /// </summary>
    public interface ITestPresenter
    {
        /// <summary>
        /// Start the test
        /// </summary>
        void StartTest();

        /// <summary>
        /// Stop the test
        /// </summary>
        void StopTest();

        /// <summary>
        /// Initialize the presenter
        /// </summary>
        /// <param name="regKeyPath">Test Cell's registry key path</param>
        /// <param name="errorDisplayValue">Error Display supplied by the control.</param>
        /// <param name="kernel">Kernel supplied by the control.</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Load the view
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Gives the presenter the model it will drive. This must happen before StartTest or
        /// StopTest, because both forward to the model and subscribe to its events.
        /// </summary>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// Releases the page when the view is unloaded. Any model event subscriptions made in
        /// SetModel should be detached here so a reloaded page does not receive duplicate
        /// notifications.
        /// </summary>
        void Unload();

        /// <summary>
        /// Turns the view's start button on or off. The presenter uses it to stop a second start
        /// while a test is running or while preconditions are still being checked.
        /// </summary>
        void enableStartButton(bool value);

        /// <summary>
        /// Tells if single device test should be performed, based on DataSetReader sent
        /// </summary>
        bool IsSingleModule { set; get; }


    }
}
