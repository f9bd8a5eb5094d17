using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Information on one fault code.</summary>
    [ComVisible(true)]
    public interface IFaultInformation
    {
    }
}
