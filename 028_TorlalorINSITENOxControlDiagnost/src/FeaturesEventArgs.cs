using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.NOxControlDiagnosticHistory
{
    /// <summary>
    /// Carries the model the view was given to the presenter.
    /// </summary>
    public class ModelArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModelArgs" /> class.
        /// </summary>
        /// <param name="model">The feature's model.</param>
        public ModelArgs(IFeaturesModel model)
        {
            Model = model;
        }

        /// <summary>
        /// Gets the feature's model; null when the helper is not one.
        /// </summary>
        public IFeaturesModel Model { get; private set; }
    }

    /// <summary>
    /// Carries the arguments of the view's Init to the presenter.
    /// </summary>
    public class InitArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InitArgs" /> class.
        /// </summary>
        /// <param name="regKeyPath">The registry key path of the feature.</param>
        /// <param name="errorDisplay">The display the feature's errors go to.</param>
        /// <param name="kernel">The kernel.</param>
        public InitArgs(string regKeyPath, IErrorDisplay errorDisplay, object kernel)
        {
            RegKeyPath = regKeyPath;
            ErrorDisplay = errorDisplay;
            Kernel = kernel;
        }

        public string RegKeyPath { get; private set; }

        public IErrorDisplay ErrorDisplay { get; private set; }

        public object Kernel { get; private set; }
    }
}
