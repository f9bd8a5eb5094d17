namespace Torlalor.INSITE.FuelSystemPerformanceMonitor
{
    using System;

    /// <summary>
    /// An error of the model: a value it could not read from the ECM, a file it could not write.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(FSPMFeatureError error)
        {
            Error = error;
        }

        public FSPMFeatureError Error { get; private set; }
    }

    /// <summary>
    /// Hands the page's model (its helper) to the presenter.
    /// </summary>
    public class ModelArgs : EventArgs
    {
        public ModelArgs(IFSPMFeaturesModel modelObject)
        {
            ModelObject = modelObject;
        }

        public IFSPMFeaturesModel ModelObject { get; private set; }
    }

    /// <summary>
    /// Raised when the host initializes the page; the page that raises it holds its registry key
    /// path and kernel.
    /// </summary>
    public class InitArgs : EventArgs
    {
        public InitArgs()
        {
        }
    }
}
