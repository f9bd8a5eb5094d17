using System;

namespace Torlalor.JALNOTEC.StopStartRestartHistory
{
    /// <summary>
    /// A read of the ECM that failed.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(FeatureError error)
        {
            Error = error;
        }

        public FeatureError Error { get; private set; }
    }

    /// <summary>
    /// An operation the ECM did not take.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        public RunOperationEventArgs(RunOperationEventError error)
        {
            Error = error;
        }

        public RunOperationEventError Error { get; private set; }
    }

    /// <summary>
    /// A new value of a monitored parameter (its id as text), as the ECM shows it.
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
    /// Hands the page's model (its helper) to the presenter.
    /// </summary>
    public class ModelArgs : EventArgs
    {
        public ModelArgs(IFeaturesModel modelObject)
        {
            ModelObject = modelObject;
        }

        public IFeaturesModel ModelObject { get; private set; }
    }

    /// <summary>
    /// The values the page hands its presenter when the host initializes it.
    /// </summary>
    public class InitArgs : EventArgs
    {
        public InitArgs(string regKeyPath, object errorDisplay, object kernel)
        {
            RegKeyPath = regKeyPath;
            ErrorDisplay = errorDisplay;
            Kernel = kernel;
        }

        public string RegKeyPath { get; private set; }

        public object ErrorDisplay { get; private set; }

        public object Kernel { get; private set; }
    }
}
