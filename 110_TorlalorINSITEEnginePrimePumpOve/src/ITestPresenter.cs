using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.EnginePrimePumpOverrideTest
{
    /// <summary>
    /// Test Presenter Interface
    /// </summary>
    public interface ITestPresenter
    {
        /// <summary>
        /// Starts the test when 'Start Test' clicked on UI.
        /// </summary>
        void StartTest();

        /// <summary>
        /// Stops the test when 'Stop Test' clicked on UI.
        /// </summary>
        void StopTest();

        /// <summary>
        /// Initialize the registry key path and error display interface.
        /// This method is called when testhost calls the ISpecialFeaturesTest.Execute method.
        /// </summary>
        /// <param name="regKeyPath">Registry Key Path passed by testhost.</param>
        /// <param name="errorDisplayValue">Error Display interface value passed by testhost.</param>
        /// <param name="kernel">Kernel</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// To load the UIPage.
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Sets the model.
        /// </summary>
        /// <param name="testModel">ITestModel</param>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// Uninitialize the test.
        /// </summary>
        void Unload();
    }
}
