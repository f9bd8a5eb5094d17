using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>One engine system of the metadata: its primary product and ECU and the secondary ones.</summary>
    [ComVisible(true)]
    public interface ISystemInformation
    {
        int SystemType { get; }

        string PrimaryProductId { get; }

        string PrimaryECUId { get; }

        IList<string> SecondaryProductIds { get; }

        IList<string> SecondaryECUIds { get; }
    }
}
