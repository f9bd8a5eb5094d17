/*
 * Read-only, COM-visible product record for an ECU type. It holds the identity values (product id,
 * detect type, ECU and system type), the harness key instance, a phase range from MinimumPhase to
 * MaximumPhase, the GTIS level, engine details, marketing and module names, and the product groups
 * as a single string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Product information of an ECU type.</summary>
    [ComVisible(true)]
    public interface IProductInformation
    {
        string ProductId { get; }

        int DetectType { get; }

        int ECUType { get; }

        int SystemType { get; }

        int HarnessKeyInstance { get; }

        double MinimumPhase { get; }

        double MaximumPhase { get; }

        GTISLevel GTISLevel { get; }

        int EngineProgramType { get; }

        EngineType EngineType { get; }

        string SystemMarketingName { get; }

        string ModuleMarketingName { get; }

        CCEngineType CCEngineType { get; }

        string ModuleName { get; }

        string ProductGroupsString { get; }
    }
}
