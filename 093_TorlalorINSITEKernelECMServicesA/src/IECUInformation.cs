using System;
using Torlalor.INSITE.MessageLogger;
using System.Runtime.InteropServices;



namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Consolidated information about an ECU object.
    /// </summary>
    [ComVisible(true)]
    [Guid("D9F8F712-B96A-4FCB-AB23-94CC10354DC0")]
     public interface IECUInformation
    {
        /// <summary>
        /// Id of the ECU being described.
        /// </summary>
        string ECUId { get; }

        /// <summary>
        /// Name of the ECU being described.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Indicator of how the ECU was found.
        /// </summary>
        int  DetectType { get; }

        /// <summary>
        /// Indicator of ECU derivative
        /// </summary>
        int ECUType { get; }

        /// <summary>
        /// GTIS Indicator for detected ECU
        /// </summary>
        GTISLevel GTIS { get; }

        /// <summary>
        /// Minimum flash/recorded ECU phase value
        /// </summary>
        long MinimumPhase { get; }

        /// <summary>
        /// Maximum flash/recorded ECU phase value
        /// </summary>
        long MaximumPhase { get; }

        /// <summary>
        /// ECU Instance number
        /// </summary>
        int ECMInstance { get; }
        
        /// <summary>
        /// ECU Phase Value
        /// </summary>
        string Phase { get; }
    }
}
