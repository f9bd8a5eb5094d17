using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Settings for a connection through a datalink adapter.</summary>
    [ComVisible(true)]
    public interface IPhysicalConnectionConfiguration : IConnectionConfiguration
    {
    }
}
