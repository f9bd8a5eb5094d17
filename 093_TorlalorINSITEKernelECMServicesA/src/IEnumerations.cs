using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>The enumerations of the metadata.</summary>
    [ComVisible(true)]
    public interface IEnumerations
    {
        /// <summary>The enumeration with this id, for one ECU of a connection where its values depend on it.</summary>
        IEnumeration GetEnumeration(int enumerationId, int connectionId = 0, int ecuId = 0);
    }
}
