using System;

namespace Torlalor.JALNOTEC.LOMMetricHistory
{
    /// <summary>
    /// The values the page hands its presenter when the host initializes it.
    /// </summary>
    public class InitArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the InitArgs class.
        /// </summary>
        /// <param name="regKeyPath">The registry path of the feature.</param>
        /// <param name="errorDisplay">The error display the host gave the page.</param>
        /// <param name="kernel">The kernel.</param>
        public InitArgs(string regKeyPath, object errorDisplay, object kernel)
        {
            RegKeyPath = regKeyPath;
            ErrorDisplay = errorDisplay;
            Kernel = kernel;
        }

        /// <summary>
        /// The registry path of the feature.
        /// </summary>
        public string RegKeyPath { get; private set; }

        /// <summary>
        /// The error display the host gave the page.
        /// </summary>
        public object ErrorDisplay { get; private set; }

        /// <summary>
        /// The kernel.
        /// </summary>
        public object Kernel { get; private set; }
    }
}
