using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// The event argument for the init
    /// </summary>
    public class InitArgs : EventArgs
    {
        /// <summary>
        /// The three values are set once in the constructor and exposed read-only, so a handler
        /// sees what the view passed.
        /// </summary>
        private string regKeyPath;
        private IErrorDisplay errorDisplay;
        /// <summary>
        /// Kept as object so the arguments carry the kernel without depending on its type; the
        /// presenter stores it as given.
        /// </summary>
        private object kernel;

        /// <summary>
        /// Initializes a new instance of the <see cref="InitArgs"/> class.
        /// </summary>
        /// <param name="regKeyPath">The reg key path.</param>
        /// <param name="errorDisplay">The error display.</param>
        /// <param name="kernel">The kernel.</param>
        public InitArgs(string regKeyPath, IErrorDisplay errorDisplay, object kernel)
        {
            this.regKeyPath = regKeyPath;
            this.errorDisplay = errorDisplay;
            this.kernel = kernel;
        }

        #region Properties

         
        /// <summary>
        /// Gets the reg key path.
        /// </summary>
        public string RegKeyPath
        {
            get { return this.regKeyPath; }
        }


        /// <summary>
        /// Gets the error display.
        /// </summary>
        public IErrorDisplay ErrorDisplay
        {
            get { return this.errorDisplay; }
        }

        /// <summary>
        /// Gets the kernel.
        /// </summary>
        public object Kernel
        {
            get { return this.kernel; }
        }

        #endregion Properties

        
    }
}
