using Torlalor.JALNOTEC.AppFrameWork;

namespace Torlalor.JALNOTEC.VGT2HysteresisTest
{
    /// <summary>
    /// Links the view's requests to the model: the view raises events, and the presenter calls the
    /// model and updates the view.
    /// </summary>
    public interface ITestPresenter
    {
        /// <summary>
        /// Starts the Test operation in the Test Model
        /// </summary>
        void StartTest();

        /// <summary>
        /// Stops the Test operation in the Test Model
        /// </summary>
        void StopTest();

        /// <summary>
        /// Initializes the Test Presenter
        /// </summary>
        /// <param name="regKeyPath">Registry Key to get Data</param>
        /// <param name="errorDisplayValue">Error values to show</param>
        /// <param name="kernel">Test Kernel</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Loads the Test UI Page
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Sets the Model in the Presenter
        /// </summary>
        /// <param name="testModel">Test Model</param>
        void SetModel(ITestModel testModel);
        
        /// <summary>
        /// Unloads the UIPage
        /// </summary>
        void Unload();

    }
}
