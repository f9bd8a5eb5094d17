/*
 * Extends the connection settings with those for a datalink adapter: port, IRQ, adapter type,
 * protocol (as an enum and as a string), the RP1201IniFileName and RP1210DeviceId values, and
 * flags for auto-detection, connection events, pinging and asynchronous preparation. Every
 * property can be read and written.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Settings for a connection through a datalink adapter.</summary>
    [ComVisible(true)]
    public interface IPhysicalConnectionConfiguration : IConnectionConfiguration
    {
        int Port { get; set; }

        int IRQ { get; set; }

        bool IsAutoDetect { get; set; }

        DLAType DLAType { get; set; }

        string ProtocolString { get; set; }

        string RP1201IniFileName { get; set; }

        int RP1210DeviceId { get; set; }

        ConnectionProtocol Protocol { get; set; }

        bool FireConnectionEvents { get; set; }

        bool PingConnection { get; set; }

        bool PrepareConnectionAsynchronously { get; set; }
    }
}
