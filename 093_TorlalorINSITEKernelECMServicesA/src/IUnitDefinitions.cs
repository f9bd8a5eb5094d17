using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>The unit definitions of the metadata.</summary>
    [ComVisible(true)]
    public interface IUnitDefinitions
    {
        /// <summary>The unit with this id; null for an unknown id.</summary>
        IUnitDefinition GetUnitDefinition(int unitId);

        string GetUnitsFamilyName(int unitFamilyId);
    }
}
