/*
 * Event data that bundles a registry key path, an error display and an untyped kernel object, all
 * fixed at construction and exposed read-only.
 */
namespace Torlalor.JALNOTEC.AirHandlingPerformanceTest
{
    using Torlalor.JALNOTEC.CNL.Errors;
    using System;

    public class InitArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Stores each argument as given, without null checks, so a null passed here comes back
        /// from the matching property.
        /// </summary>
        public InitArgs(string regKeyPath, IErrorDisplay errorDisplay, object kernel)
        {
            this.regKeyPath = regKeyPath;
            this.errorDisplay = errorDisplay;
            this.kernel = kernel;
        }

        #endregion Constructors

        #region Properties

        public string RegKeyPath
        {
            get { return regKeyPath; }
        }

        public IErrorDisplay ErrorDisplay
        {
            get { return errorDisplay;  }
        }

        public object Kernel
        {
            get  { return kernel; }
        }

        #endregion Properties

        #region Fields

        private string         regKeyPath;
        private IErrorDisplay  errorDisplay;
        private object         kernel;

        #endregion Fields
    }
}
