using System;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.FuelInjectorLifeReset
{
    /// <summary>
    /// Carries what the initialised model hands the presenter: itself, the feature's texts and the
    /// kernel.
    /// </summary>
    public class InitArgs : EventArgs
    {
        public InitArgs(IFeaturesModel model, ILocalizedStringProvider provider, object kernel)
        {
            Model = model;
            Provider = provider;
            Kernel = kernel;
        }

        public IFeaturesModel Model { get; private set; }

        public ILocalizedStringProvider Provider { get; private set; }

        public object Kernel { get; private set; }
    }

    /// <summary>
    /// Names the model whose values changed.
    /// </summary>
    public class ModelArgs : EventArgs
    {
        public ModelArgs(IFeaturesModel model)
        {
            Model = model;
        }

        public IFeaturesModel Model { get; private set; }
    }

    /// <summary>
    /// EventArgs containing the error that occurred.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(FeatureErrorCode error)
        {
            Error = error;
        }

        public FeatureErrorCode Error { get; private set; }
    }
}
