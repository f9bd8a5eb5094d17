using Torlalor.INSITE.CNL.Errors;
using System;

namespace Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest
{
    /// <summary>
    /// Test Presenter Interface
    /// </summary>
    public interface ITestPresenter
    {
        #region Methods
        /// <summary>
        /// Starts the test
        /// </summary>
        void StartTest ( );

        /// <summary>
        /// Stops the test
        /// </summary>
        void StopTest ( );

        /// <summary>
        /// Initializes the test using the kernel object
        /// </summary>
        /// <param name="kernel">
        /// kernel object
        /// </param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// To Load UI page
        /// </summary>
        void LoadUIPage();
        
        /// <summary>
        /// To Setup connection and check for communication of ECM parameters
        /// </summary>
        /// <param name="testModel">
        /// test model object
        /// </param>
        void SetModel ( ITestModel testModel );

        /// <summary>
        /// Unload called when exiting the test. Ensures all resources is cleaned up.
        /// </summary>
        void Unload();

        /// <summary>
        /// To invoke by presenter to enable and disable start button
        /// </summary>
        /// <param name="state">
        /// Boolean value to set start button state
        /// </param>
        void SetStartButtonState ( bool state );

        /// <summary>
        /// Runs the model precondition check; the resulting TestState decides whether the test may
        /// start, so call it before StartTest and after SetModel has supplied the model.
        /// </summary>
        void CheckPrecondition();
        #endregion
    }
}
