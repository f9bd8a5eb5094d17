using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Tells of a new status of a connection.</summary>
    public delegate void ConnectionStatusChangedDelegate(int connectionId, ConnectionStatus status);
}
