using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>An open connection to the ECUs of one vehicle network, a simulator or an image.</summary>
    [ComVisible(true)]
    public interface IConnection
    {
    }
}
