using System;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    /// <summary>
    /// Carries the registry path, error display and kernel that a presenter needs before it can run
    /// the test.
    /// </summary>
    public class InitArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets the registry key path.
        /// </summary>
        public string RegKeyPath { get; }

        /// <summary>
        /// Gets the display for errors.
        /// </summary>
        public IErrorDisplay ErrorDisplay { get; }

        /// <summary>
        /// Gets the kernel.
        /// </summary>
        public object Kernel { get; }

        #endregion Properties

        #region Construction

        /// <summary>
        /// Constructs the <see cref="InitArgs"/> class.
        /// </summary>
        /// <param name="regKeyPath">The registry key path.</param>
        /// <param name="errorDisplay">The error display.</param>
        /// <param name="kernel">The kernel.</param>
        public InitArgs(string regKeyPath, IErrorDisplay errorDisplay, object kernel)
        {
            this.RegKeyPath = regKeyPath;
            this.ErrorDisplay = errorDisplay;
            // Kernel is kept as a plain object, so callers must cast it to whatever type they
            // expect.
            this.Kernel = kernel;
        }

        #endregion Construction
    }
}
