using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>The parameter definitions of the metadata.</summary>
    [ComVisible(true)]
    public interface IParameterDefinitions
    {
        IParameterDefinition GetParameterDefinition(int ecuType, int parameterId);
    }
}
