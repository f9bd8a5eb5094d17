using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Told before a connection is disconnected.</summary>
    [ComVisible(true)]
    public interface IDisconnectCallback
    {
        void BeforeDisonnect();
    }
}
