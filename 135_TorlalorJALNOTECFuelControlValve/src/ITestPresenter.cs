using Torlalor.JALNOTEC.CNL.Errors;
using System;

namespace Torlalor.JALNOTEC.FuelControlValveTest
{
    /// <summary>
    /// Presenter contract; the view raises events and the presenter answers them through these
    /// methods.
    /// </summary>
    public interface ITestPresenter
    {
        #region Public Methods
        /// <summary>
        /// Start the test
        /// </summary>
        void StartTest();

        /// <summary>
        /// Stop the test
        /// </summary>
        void StopTest();

        /// <summary>
        /// Initialize the model and display the test UI.
        /// </summary>
        void Init(string regKeyPath, Object errorDisplayValue, Object kernel);
        /// <summary>
        /// Called after Init so the model exists before the page is populated.
        /// </summary>
        void LoadUIPage();
        /// <summary>
        /// Assign the model for use by the presenter and the view.
        /// </summary>
        void SetModel(ITestModel testModel);

        void Unload();
        #endregion
    }
}
