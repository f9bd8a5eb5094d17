using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>The properties of one ECU found on a connection: its address, type and identity.</summary>
    [ComVisible(true)]
    public interface IECUProperties
    {
    }
}
