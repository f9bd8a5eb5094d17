namespace Torlalor.INSITE.CompressorBypassValveTest
{
    /// <summary>
    /// Handles the events that are raised by the view and updates the model.
    /// </summary>
    public interface ITestPresenter
    {

        /// <summary>
        /// Sends request to the model to Start the Test.
        /// </summary>
        void StartTest();

        /// <summary>
        /// Sends request to the model to Stop the Test.
        /// </summary>
        void StopTest();

        /// <summary>
        /// To initialize the Test and view with the required parameters.
        /// </summary>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Method to initially load data into the model.
        /// </summary>
        void LoadUIPage();
        /// <summary>
        /// Method to attach the model to the presenter.
        /// </summary>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// When the program exits, unload class.
        /// </summary>
        void Unload();

    }// End of interface ITestPresenter 
}
