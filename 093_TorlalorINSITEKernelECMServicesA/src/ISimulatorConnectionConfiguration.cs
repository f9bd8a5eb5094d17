using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Settings for a connection to a simulated ECM.</summary>
    [ComVisible(true)]
    public interface ISimulatorConnectionConfiguration : IConnectionConfiguration
    {
    }
}
