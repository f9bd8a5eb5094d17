using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Product information of an ECU type.</summary>
    [ComVisible(true)]
    public interface IProductInformation
    {
    }
}
