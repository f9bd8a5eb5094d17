using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>A parameter of an ECU, with its value as read.</summary>
    [ComVisible(true)]
    public interface IParameter
    {
        Torlalor.INSITE.Kernel.ECMServicesCommonTypes.IParameterValue ParameterValue { get; }
    }
}
