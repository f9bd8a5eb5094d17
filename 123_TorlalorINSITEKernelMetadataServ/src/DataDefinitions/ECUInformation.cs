using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// Representation of an ECU configuration, which holds information about that ECU.
    /// </summary>
    internal class ECUInformation : IECUInformation
    {
        /// <summary>
        /// Gets or sets the type of the detect.
        /// </summary>
        /// <value>
        /// The type of the detect.
        /// </value>
        public int DetectType { get; set;}

        /// <summary>
        /// Gets or sets the index of the ECM instance.
        /// </summary>
        /// <value>
        /// The index of the ECM instance.
        /// </value>
        public int ECMInstance { get; set;}

        /// <summary>
        /// Gets or sets the unique ECU identifier.
        /// </summary>
        /// <value>
        /// The unique ECU identifier.
        /// </value>
        public string ECUId { get; set;}

        /// <summary>
        /// Gets or sets the type of the ECU.
        /// </summary>
        /// <value>
        /// The type of the ECU.
        /// </value>
        public int ECUType { get; set;}

        /// <summary>
        /// Gets or sets the GTIS level for the Application Software.
        /// </summary>
        /// <value>
        /// The GTIS level.
        /// </value>
        public GTISLevel GTIS { get; set;}

        /// <summary>
        /// Gets or sets the maximum phase of touching the ECU boundaries.
        /// </summary>
        /// <value>
        /// The maximum phase.
        /// </value>
        public long MaximumPhase { get; set;}

        /// <summary>
        /// Gets or sets the minimum phase of touching the ECU boundaries.
        /// </summary>
        /// <value>
        /// The minimum phase.
        /// </value>
        public long MinimumPhase { get; set;}

        /// <summary>
        /// Gets or sets the display name on the ECU.
        /// </summary>
        public string Name { get; set;}

        /// <summary>
        /// Gets or sets the ECU Phase.
        /// </summary>
        public string Phase { get; set;}
	}
}
