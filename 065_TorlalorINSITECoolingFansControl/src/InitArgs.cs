using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.CoolingFansControlTest
{
    /// <summary>
    ///  Event argument class that carries the information needed to initialize the test.
    /// </summary>
    public class InitArgs : EventArgs
    {
        /// <summary>
        /// All three values are fixed by the constructor and exposed through getters only, so the
        /// args cannot change once raised.
        /// </summary>
        private string _regKeyPath;
        private IErrorDisplay _errorDisplay;
        /// <summary>
        /// Kept as object so the args do not depend on a specific kernel type; receivers must cast
        /// it.
        /// </summary>
        private object _kernel;

        /// <summary>
        /// Gets the registry key path.
        /// </summary>
        public string RegKeyPath
        {
            get { return _regKeyPath; }
        }

        /// <summary>
        /// Gets the error Display.
        /// </summary>
        public IErrorDisplay ErrorDisplay
        {
            get { return _errorDisplay; }
        }

        /// <summary>
        /// Gets the kernel.
        /// </summary>
        public object Kernel
        {
            get { return _kernel; }
        }

        /// <summary>
        /// Initializes a new instance of the InitArgs class.
        /// </summary>
        /// <param name="regKeyPath">Registry key path.</param>
        /// <param name="errorDisplay">Error display.</param>
        /// <param name="kernel">The kernel.</param>
        public InitArgs(string regKeyPath, IErrorDisplay errorDisplay, object kernel)
        {
            // Values are stored exactly as passed; none of them is checked for null or empty.
            _regKeyPath = regKeyPath;
            _errorDisplay = errorDisplay;
            this._kernel = kernel;
            return;
        }
    }
}
