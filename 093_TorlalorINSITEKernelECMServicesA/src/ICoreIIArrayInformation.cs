/*
 * Read-only description of one CoreII array: ids for the array, its ECU type and its configuration
 * parameter, a custom handler name, two flags and a list of additional field ids.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>How a CoreII array is read and converted.</summary>
    [ComVisible(true)]
    public interface ICoreIIArrayInformation
    {
        int Id { get; }

        int ECUType { get; }

        int ConfigParameterId { get; }

        string CustomHandler { get; }

        bool ReadFromECU { get; }

        bool Convertible { get; }

        IList<int> AdditionalFields { get; }
    }
}
