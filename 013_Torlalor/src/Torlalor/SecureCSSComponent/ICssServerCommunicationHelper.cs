/*
 * Contract for acknowledging a CSS job order and sending it JSON data, each asynchronously
 * yielding an ErrorCode, plus a synchronous read of a server response.
 */
using Torlalor.SecureCSSComponent.Helper;
using System.Threading.Tasks;
using Torlalor.SecureCSSComponent.Serializers;

namespace Torlalor.SecureCSSComponent
{
    public interface ICssServerCommunicationHelper
    {
        Task<ErrorCode> SendACKToCSSServer(string cssJobOrderId, CSSRequestAcknowledgeCode cssRequestAckCode, string CSSSessionId);

        Task<ErrorCode> SendDataToCSSServer(string cssJobOrderId, string jsonData);

        CSSResponseData GetServerResponse();
    }
}
