// TEMPORARY declarations of types other helpers own, with only the members MISC's parts (004, 012,
// 038, 070, 099) call. The lead replaces them with their owners' types at merge; no logic here.

// ERRLOC: Torlalor.INSITE.CNL.Localization (177).
namespace Torlalor.INSITE.CNL.Localization
{
    public interface ILocalizedStringProvider
    {
        string GetString(string id);
    }
}

// COMMON: Torlalor.INSITE.CNL.Common (180); 004's DLAInformation names the namespace only.
namespace Torlalor.INSITE.CNL.Common
{
}

// COMMON: the JALNOTEC twin of the message logger (186).
namespace Torlalor.JALNOTEC.MessageLogger
{
    public enum MessageType
    {
        Debug,
        Information,
        Warning,
        Error
    }
}

// HTTP: 013's secure CSS client, which 038's CSS wrapper calls.
namespace Torlalor.SecureCSSComponent.Helper
{
    public enum CSSRequestAcknowledgeCode
    {
        Accepted = 0
    }

    public enum ErrorCode
    {
        ErrorSuccess = 0
    }
}

namespace Torlalor.SecureCSSComponent
{
    using System.Threading.Tasks;
    using Torlalor.SecureCSSComponent.Helper;

    public interface ICssServerCommunicationHelper
    {
        Task<ErrorCode> SendACKToCSSServer(string cssJobOrderId, CSSRequestAcknowledgeCode cssRequestAckCode, string CSSSessionId);

        Task<ErrorCode> SendDataToCSSServer(string cssJobOrderId, string jsonData);
    }

    public static class SecureCssComponentManager
    {
        public static ICssServerCommunicationHelper GetCssServerCommunicationHelper()
        {
            throw new System.NotImplementedException("temporary declaration");
        }
    }
}
