using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.CommunicationServices;

namespace Torlalor.INSITE.Kernel.NetworkServices
{
    /// <summary>
    /// A list containing ISystem objects.
    /// </summary>
    public class Systems : List<ISystem>, ISystems
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Systems() : base() { }
    }
}
