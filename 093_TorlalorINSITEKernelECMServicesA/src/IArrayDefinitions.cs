/*
 * A lookup of array definitions. An array is found by its id and detect type, and the CoreII
 * details of an array by its id alone.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>The array definitions of the metadata.</summary>
    [ComVisible(true)]
    public interface IArrayDefinitions
    {
        IArrayDefinition GetArrayDefinition(int arrayId, int detectType);

        ICoreIIArrayInformation GetCoreIIArrayInformation(int arrayId);
    }
}
