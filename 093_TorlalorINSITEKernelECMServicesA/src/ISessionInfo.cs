using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Tool and password information for a communication session.</summary>
    [ComVisible(true)]
    public interface ISessionInfo
    {
    }
}
