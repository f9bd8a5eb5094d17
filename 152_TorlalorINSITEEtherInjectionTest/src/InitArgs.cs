/*
 * Bundles the registry key path, error display and kernel that TestPresenter.Init receives into
 * one event argument, fixed at construction. Init passes it straight to OnInitView, which copies
 * ErrorDisplay and Kernel into presenter fields and does not read RegKeyPath.
 */
using System;

namespace Torlalor.INSITE.EtherInjectionTest
{
    /// <summary>
    /// Initialization Parameters Container
    /// </summary>
    public class InitArgs : EventArgs
    {
        #region Fields

        // string
        private string regKeyPath;

        // common method parameters
        private Torlalor.INSITE.CNL.Errors.IErrorDisplay errorDisplay;
        /// <summary>
        /// Held as a plain object; OnInitView stores it unchanged, without a cast.
        /// </summary>
        private Object kernel;

        #endregion Fields

        #region Constructor

        public InitArgs(string regKeyPath, Torlalor.INSITE.CNL.Errors.IErrorDisplay errorDisplay, object kernel)
        {
            this.regKeyPath = regKeyPath;
            this.errorDisplay = errorDisplay;
            this.kernel = kernel;
        }

        #endregion Constructor

        #region Properties

        public string RegKeyPath
        {
            get { return regKeyPath; }
        }

        public Torlalor.INSITE.CNL.Errors.IErrorDisplay ErrorDisplay
        {
            get { return errorDisplay; }
        }

        public Object Kernel
        {
            get { return kernel; }
        }

        #endregion Properties
    }
}
