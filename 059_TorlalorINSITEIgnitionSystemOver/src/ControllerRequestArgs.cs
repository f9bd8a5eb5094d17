using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.IgnitionSystemOverrideTest
{
    /// <summary>
    /// The request events between the test and the presenter.
    /// </summary>
    public class FuncArgs : EventArgs
    {
        private bool _requestStatus;

        /// <summary>
        /// Gets or sets the Request Status.
        /// </summary>
        public bool RequestStatus
        {
            get { return _requestStatus; }
            set { _requestStatus = value; }
        }
    }

    /// <summary>
    /// Arguments for the StartButton Enable or Disable.
    /// </summary>
    public class StartStatusArgs : EventArgs
    {
        private bool _startButtonStatus;

        /// <summary>
        /// Gets the start button staus.
        /// </summary>
        public bool StartButtonStatus
        {
            get { return _startButtonStatus; }
            set { _startButtonStatus = value; }
        }

    }

    /// <summary>
    /// Init arguments pass from Controller.
    /// </summary>
    public class InitArgs : EventArgs
    {
        private string _regKeyPath; 
        private IErrorDisplay _errorDisplay;//The interface to the ErrorDisplay.
        private object _kernel; //The interface to the kernel.

        /// <summary>
        /// Initializes a new instance of the <see cref="InitArgs"/> class.
        /// </summary>
        /// <param name="regKeyPath">The registry key path.</param>
        /// <param name="errorDisplay">The error display.</param>
        /// <param name="kernel">The kernel.</param>
        public InitArgs(string regKeyPath, IErrorDisplay errorDisplay, object kernel)
        {
            _regKeyPath = regKeyPath;
            _errorDisplay = errorDisplay;
            _kernel = kernel;
        }

        /// <summary>
        /// Gets the registry key path.
        /// </summary>
        public string RegKeyPath
        {
            get { return _regKeyPath; }
        }

        //The interface to the ErrorDisplay.
        public IErrorDisplay ErrorDisplay
        {
            get { return _errorDisplay; }
        }

        //The interface to the kernel.
        public object Kernel
        {
            get { return _kernel; } 
        }
    }

    /// <summary>
    /// Arguments for the test set model.
    /// </summary>
    public class SetModelArgs : EventArgs
    {
        private ITestModel _testSetModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetModelArgs"/> class.
        /// </summary>
        /// <param name="testSetModel">The test set model.</param>
        public SetModelArgs(ITestModel testSetModel)
        {
            _testSetModel = testSetModel;
        }

        /// <summary>
        /// Gets the ECM selection form test model
        /// </summary>
        public ITestModel TestSetModel
        {
            get { return _testSetModel; }
        }
    }
}
