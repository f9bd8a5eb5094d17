/*
 * Read-only, COM-visible view of one controller found on a connection. It gives the controller's
 * identity (ids, name, part and serial numbers, version and phase), where it sits on the datalink
 * (source address, hierarchy, run location) and whether it is connected. Callers can't change any
 * of these values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>A controller found on a connection.</summary>
    [ComVisible(true)]
    public interface IECU
    {
        int Id { get; }

        int ECUType { get; }

        int ECUDetectType { get; }

        string Name { get; }

        bool TorlalorECU { get; }

        string ECUId { get; }

        GTISLevel GTISLevel { get; }

        ECUHierarchy HierarchyState { get; }

        string ProductId { get; }

        RunLocation RunLocation { get; }

        int SourceAddress { get; }

        double ECMVersion { get; }

        string ECMPhase { get; }

        string ECMPartNumber { get; }

        int ECMSerialNumber { get; }

        bool IsConnected { get; }

        ECUIdentifyInfo IdentifyInfo { get; }

        ECMState ECMState { get; }
    }
}
