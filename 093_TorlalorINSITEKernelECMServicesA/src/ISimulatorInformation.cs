/*
 * Read-only, COM-visible description of one simulator the kernel can connect to: its type and
 * name, plus its detect, ECU, engine and system types, each held as an int.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>One simulator that the kernel can connect to.</summary>
    [ComVisible(true)]
    public interface ISimulatorInformation
    {
        int SimulatorType { get; }

        string SimulatorName { get; }

        int DetectType { get; }

        int ECUType { get; }

        int EngineType { get; }

        int SystemType { get; }
    }
}
