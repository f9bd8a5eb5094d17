namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
    using System;

    /// <summary>
    /// Interface class for the Test Presenter.
    /// </summary>
    public interface ITestPresenter
    {
        /// <summary>
        /// The Set Model method.
        /// </summary>
        /// <param name="testModel">Test Model</param>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// Loads the UI Page.
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Starts the test.
        /// </summary>
        void StartTest();

        /// <summary>
        /// Stops the test.
        /// </summary>
        void StopTest();

        /// <summary>
        /// Unloads the test.
        /// </summary>
        void Unload();

        /// <summary>
        /// The Init method initializes the test.
        /// </summary>
        /// <param name="regKeyPath">Registry Path</param>
        /// <param name="errorDisplayValue">Error Display Value</param>
        /// <param name="kernel">Kernel Object</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
    }

    /// <summary>
    /// The InitArgs
    /// </summary>
    public class InitArgs : System.EventArgs
    {
        /// <summary>
        /// The registry key path.
        /// </summary>
        private string regKeyPathKey;

        /// <summary>
        /// The error display
        /// </summary>
        private CNL.Errors.IErrorDisplay errorDisplayValue;

        /// <summary>
        /// The kernel
        /// </summary>
        private object kernelKey;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:InitArgs"/> class.
        /// </summary>
        /// <param name="regKeyPath">Registry Path</param>
        /// <param name="errorDisplay">Error Display</param>
        /// <param name="kernel">Kernel Object</param>
        public InitArgs(string regKeyPath, CNL.Errors.IErrorDisplay errorDisplay, object kernel)
        {
            // The constructor stores its three arguments as they are, with no null checks.
            this.regKeyPathKey = regKeyPath;
            this.errorDisplayValue = errorDisplay;
            this.kernelKey = kernel;
        }

        /// <summary>
        /// Gets the registry key
        /// </summary>
        public string RegKeyPath
        {
            get { return this.regKeyPathKey; }
        }

        /// <summary>
        /// Gets the Error Display
        /// </summary>
        public CNL.Errors.IErrorDisplay ErrorDisplay
        {
            get { return this.errorDisplayValue; }
        }

        /// <summary>
        /// Gets the kernel
        /// </summary>
        public object Kernel
        {
            get { return this.kernelKey; }
        }
    }

    /// <summary>
    /// FuncArgs Class
    /// </summary>
    public class FuncArgs : System.EventArgs
    {
        /// <summary>
        /// Press
        /// </summary>
        private bool requestStatus;

        /// <summary>
        /// Gets or sets a value indicating whether the request is clicked
        /// </summary>
        public bool RequestStatus
        {
            // Defaults to false. TestModel_RunStatusChanged sets it to true to ask for a status
            // request, and TestModel_UpdateMonitorValue sets it to false on its key-state error.
            get { return this.requestStatus; }
            set { this.requestStatus = value; }
        }
    }

    /// <summary>
    /// The SetModelArgs class contains the test set Model.
    /// </summary>
    public class SetModelArgs : System.EventArgs
    {
        /// <summary>
        /// The Test Model.
        /// </summary>
        private ITestModel testModelValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:SetModelArgs"/> class.
        /// </summary>
        /// <param name="testSetModel">Test Set Model</param>
        public SetModelArgs(ITestModel testSetModel)
        {
            // The model reference is stored as given, and TestSetModel returns that same
            // reference.
            this.testModelValue = testSetModel;
        }

        /// <summary>
        /// Gets the Test Set Model.
        /// </summary>
        public ITestModel TestSetModel
        {
            get { return this.testModelValue; }
        }
    }
}
