using System;

namespace Torlalor.INSITE.FuelInjectorLifeCycleMonitor
{
    /// <summary>
    /// The connection the model was initialized on: its id, the adapter (the connection's type)
    /// and the datalink (the connection's name).
    /// </summary>
    public class InitArgs : EventArgs
    {
        public InitArgs(int connectionId, string adapterId, string dataLinkId)
        {
            ConnectionId = connectionId;
            AdapterId = adapterId;
            DataLinkId = dataLinkId;
        }

        public int ConnectionId { get; private set; }

        public string AdapterId { get; private set; }

        public string DataLinkId { get; private set; }
    }

    /// <summary>
    /// The module information the model last read, and the engine's properties when it read any.
    /// </summary>
    public class ModelArgs : EventArgs
    {
        public ModelArgs(IArray information, IArray engineProperty)
        {
            Information = information;
            EngineProperty = engineProperty;
        }

        public IArray Information { get; private set; }

        public IArray EngineProperty { get; private set; }
    }

    /// <summary>
    /// An error of the model: its code (an eErrorCodes, or -1 when the calibration lacks
    /// parameters) and its text.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(int errorId, string errorDescription)
        {
            ErrorId = errorId;
            ErrorDescription = errorDescription;
        }

        public int ErrorId { get; private set; }

        public string ErrorDescription { get; private set; }
    }
}
