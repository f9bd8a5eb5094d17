using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.DataServices
{
    /// <summary>The data service's connection is closed or lost.</summary>
    public class ConnectionClosedException : ECMServicesException
    {
        public ConnectionClosedException()
            : base(ECMServicesErrorCodes.ConnectionNotActive)
        {
        }
    }

    /// <summary>The data service was closed (removed from the data services).</summary>
    public class SDKClosedException : ECMServicesException
    {
        public SDKClosedException()
            : base(ECMServicesErrorCodes.DataServiceAlreadyRemoved)
        {
        }
    }

    /// <summary>A read from the ECU failed.</summary>
    public class DataReadException : ECMServicesException
    {
        public DataReadException(ECMServicesErrorCodes errorCode, string message)
            : base(errorCode, message)
        {
        }
    }

    /// <summary>A write to the ECU, or saving the written values, failed.</summary>
    public class DataWriteException : ECMServicesException
    {
        public DataWriteException(ECMServicesErrorCodes errorCode, string message)
            : base(errorCode, message)
        {
        }
    }

    /// <summary>A failure of the protocol layer, with its own code (see ProtocolLayerErrorCodes).</summary>
    public class ProtocolLayerException : ECMServicesException
    {
        private readonly int _protocolErrorCode;

        public ProtocolLayerException(int protocolErrorCode, string message)
            : base(ECMServicesErrorCodes.DatalinkError, message)
        {
            _protocolErrorCode = protocolErrorCode;
        }

        public new int ErrorCode
        {
            get { return _protocolErrorCode; }
        }
    }
}
