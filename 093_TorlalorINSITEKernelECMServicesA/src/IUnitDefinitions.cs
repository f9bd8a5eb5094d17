using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>The unit definitions of the metadata.</summary>
    [ComVisible(true)]
    public interface IUnitDefinitions
    {
        IUnitDefinition GetUnitDefinition(int unitId);

        string GetUnitsFamilyName(int unitFamilyId);
    }
}
