using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>One engine system found on a connection, with its Torlalor ECUs and other devices.</summary>
    [ComVisible(true)]
    public interface ISystem
    {
        IECU GetECU(int ECUId);

        IECU GetECUByAddress(int sourceAddress);

        ITorlalorECUs TorlalorECUs { get; }

        string Name { get; }

        IECUs OtherDevices { get; }

        int PrimaryECUId { get; }

        int SystemType { get; }
    }
}
