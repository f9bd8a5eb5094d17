using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.ConnectionServicesPreGTIS45
{
    /// <summary>
    /// The systems of a connection or of a detection.
    /// </summary>
    internal class Systems : List<ISystem>, ISystems
    {
    }
}
