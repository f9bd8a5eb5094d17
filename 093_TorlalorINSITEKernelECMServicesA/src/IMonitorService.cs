using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Monitors parameters of one connection.</summary>
    [ComVisible(true)]
    public interface IMonitorService
    {
        int Id { get; }

        ILogger Logger { get; }
    }
}
