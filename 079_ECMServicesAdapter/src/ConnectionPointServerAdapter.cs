using System.Runtime.InteropServices;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter
{
    /// <summary>
    /// The connection point server legacy clients subscribe to; the host hands it over the GIT,
    /// which is not here, so nothing in the code makes one yet.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ConnectionPointServerAdapter : IConnectionPointServer
    {
    }
}
