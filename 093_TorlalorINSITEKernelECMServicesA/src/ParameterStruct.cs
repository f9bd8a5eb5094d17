using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>One logged parameter value.</summary>
    [ComVisible(true)]
    public struct ParameterStruct
    {
    }
}
