using Torlalor.K2.Automation.Interfaces;

namespace Torlalor.INSITE.Unified.Factory
{
    /// <summary>
    /// A CNL item: the request it sends to the ECM.
    /// </summary>
    public class CNLItem
    {
        public CNLItem(ICNLRequest request)
        {
            Request = request;
        }

        public ICNLRequest Request { get; }
    }
}
