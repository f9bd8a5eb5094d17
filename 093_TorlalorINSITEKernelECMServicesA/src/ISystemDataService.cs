using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Data service of one system.</summary>
    [ComVisible(true)]
    public interface ISystemDataService
    {
    }
}
