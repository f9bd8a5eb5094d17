using System.Threading.Tasks;
using Torlalor.SecureCSSComponent;
using Torlalor.SecureCSSComponent.Helper;

namespace CSSWrapper
{
    /// <summary>
    /// The CSS add-in's way to the CSS server: hands acknowledgements and report data to the secure
    /// CSS component (013) and gives back its error code, 0 for success.
    /// </summary>
    public class CSSWrapperClass
    {
        private readonly ICssServerCommunicationHelper _communicationHelper = SecureCssComponentManager.GetCssServerCommunicationHelper();

        public async Task<int> AcknowledgeMessage(string cssJobOrderId, int cssRequestAckCode, string cssSessionId)
        {
            return (int)await _communicationHelper.SendACKToCSSServer(cssJobOrderId, (CSSRequestAcknowledgeCode)cssRequestAckCode, cssSessionId);
        }

        public async Task<int> SendReportDataAsync(string cssJobOrderId, string jsonData)
        {
            return (int)await _communicationHelper.SendDataToCSSServer(cssJobOrderId, jsonData);
        }
    }
}
