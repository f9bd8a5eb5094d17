using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>One engine system found on a connection, with its Torlalor ECUs and other devices.</summary>
    [ComVisible(true)]
    public interface ISystem
    {
    }
}
