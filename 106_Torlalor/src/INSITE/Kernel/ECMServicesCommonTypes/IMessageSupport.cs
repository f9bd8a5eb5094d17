using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypes
{
    /// <summary>An object that keeps a message log of its own (a parameter, for one).</summary>
    public interface IMessageSupport
    {
        void LogMessage(string message, MessageType type, Level1Setting level);
    }
}
