using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Settings for opening a connection; the base of the physical, simulator and image configurations.</summary>
    [ComVisible(true)]
    public interface IConnectionConfiguration
    {
    }
}
