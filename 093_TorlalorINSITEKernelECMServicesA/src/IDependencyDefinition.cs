using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>A parameter that must hold a value for another parameter to be read or written.</summary>
    [ComVisible(true)]
    public interface IDependencyDefinition
    {
    }
}
