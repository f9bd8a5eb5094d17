using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.HighSulphurFuelHistory
{
    /// <summary>
    /// Raised with a numeric code, a FeatureError value cast to int.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(int errorCode)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }

    /// <summary>
    /// Carries a monitored engine-lifetime total's new display value.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            ParameterId = parameterId;
            Value = value;
        }

        public string ParameterId { get; private set; }

        public string Value { get; private set; }
    }

    /// <summary>
    /// Carries the model the view was given to the presenter.
    /// </summary>
    public class ModelArgs : EventArgs
    {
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
