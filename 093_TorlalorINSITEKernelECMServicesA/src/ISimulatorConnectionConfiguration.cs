/*
 * Extends the connection settings for a simulated ECM with a simulator type, a detect type and a
 * system type, all of which can be read and written.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Settings for a connection to a simulated ECM.</summary>
    [ComVisible(true)]
    public interface ISimulatorConnectionConfiguration : IConnectionConfiguration
    {
        int SimulatorType { get; set; }

        int DetectType { get; set; }

        int SystemType { get; set; }
    }
}
