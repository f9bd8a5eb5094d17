using System;

namespace Torlalor.INSITE.EtherInjectionTest
{
    /// <summary>
    /// Interface defining methods that can be used to act on and retrieve information from the Presenter.
    /// 
    /// This interface should be used to construct a Presenter that is stored by the MVP_Base
    /// </summary>
    public interface ITestPresenter
    {
        /// <summary>
        /// Method that initializes the presenter
        /// </summary>
        /// <param name="regKeyPath">Registry path to look for regkeys in</param>
        /// <param name="errorDisplayValue">The value to show on the tile if an error occurs in a read</param>
        /// <param name="kernel">Object representing the ECM kernel interface</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        #region Control Methods

        /// <summary>
        /// Method that starts the test
        /// </summary>
        void StartTest();

        /// <summary>
        /// Method that stops the test
        /// </summary>
        void StopTest();

        /// <summary>
        /// Method that loads the UI page
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Method that activates the model so it can perform operations
        /// </summary>
        /// <param name="testModel">The model</param>
        void SetModel(ITestModel testModel);
        
        /// <summary>
        /// Called when the test is being unloaded.  This method will be called when the 
        /// user navigates away from the test's UI/View.
        /// </summary>
        void Unload();
        #endregion
    }
}
