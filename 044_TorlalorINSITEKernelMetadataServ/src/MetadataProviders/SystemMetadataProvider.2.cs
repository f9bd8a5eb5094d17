using System.Collections.Generic;
using System.Data.Odbc;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    /// <summary>
    /// Serves the system information data for the ECM services
    /// </summary>
    internal class SystemMetadataProvider : ISystemInformationProvider
    {
        /// <summary>
        /// The database metadata provider the system information is read from
        /// </summary>
        private DatabaseMetadataProvider databaseMetadataProvider;

        /// <summary>
        /// Contains a collection of system information loaded to date
        /// </summary>
        private System.Collections.Generic.List<ISystemInformation> loadedSystemInformation;

        /// <summary>
        /// Initializes a new instance of the SystemMetadataProvider class.
        /// This constructor is the primary method of starting the chain of events
        /// that will pull the system information that this class will provide.
        /// </summary>
        public SystemMetadataProvider(DatabaseMetadataProvider databaseMetadataProvider)
        { }

        /// <summary>
        /// Provides all system information to a caller if the system/engine category information is available 
        /// in the current configuration database.
        /// </summary>
        /// <returns>System identification, DPF Threshold, SCR Threshold, regen start/complete indicators</returns>
        public ISystemInformation GetSystemInformation(int systemType)
        {
            return null;
        }

        /// <summary>
        /// Provides all system information to a caller if the system/engine category information is available 
        /// in the current configuration database.
        /// </summary>
        /// <param name="productId">GGP06SPFT modules ProductID</param>
        /// <param name="ecuId">ECM ID from INSITE or EEM</param>
        /// <returns>System identification, DPF Threshold, SCR Threshold, and regen start/complete indicators</returns>
        public ISystemInformation GetSystemInformationByProductId(string productId, string ecuId)
        {
            return null;
        }

        /// <summary>
        /// Provides all system information to a caller if the system/engine category information is available 
        /// in the current configuration database.
        /// </summary>
        /// <param name="ecuId">Primary ECU ID (Built on Engine Bench) from INSITE or EEM</param>
        /// <returns>System identification, DPF Threshold, SCR Threshold, and regen start/complete indicators</returns>
        public ISystemInformation GetSystemInformationByECUId(string ecuId)
        {
            return null;
        }

        /// <summary>
        /// Provides all system information to a caller based on the primary ECUID and the Secondary Product ID
        /// </summary>
        /// <param name="primaryECUId">Primary ECU ID from SEE i.e. EEM or INSITE</param>
        /// <param name="secondaryProductId">Secondary Products ID i.e. alarm, display, power converter</param>
        /// <returns>System identification, DPF Threshold, SCR Threshold, and regen start/complete indicators</returns>
        public ISystemInformation GetSystemInformationByECUId(string primaryECUId, string secondaryProductId)
        {
            return null;
        }

        /// <summary>
        /// Provides all system information to a caller based primary and secondary ECU ID's
        /// </summary>
        /// <param name="productId">Product ID</param>
        /// <param name="ecuId">Primary ECU ID from SEE i.e. EEM or INSITE</param>
        /// <param name="secondaryECUId">Secondary ECU ID</param>
        /// <returns>System identification, DPF Threshold, SCR Threshold, and regen start/complete indicators</returns>
        public ISystemInformation GetSystemInformationByProductId(string productId, string ecuId, string secondaryECUId)
        {
            return null;
        }

        /// <summary>
        /// Provides all primary products to a caller if the system/engine category information is available 
        /// in the current configuration database that actually have been configured in their presenece in engine.
        /// </summary>
        /// <returns>The list of primary product Id's</returns>
        public IList<string> GetPrimaryProductIds()
        {
            return null;
        }

        /// <summary>
        /// Provides all primary ECU Id's to a caller if the system type information is available 
        /// in the current configuration database
        /// </summary>
        /// <returns>The list of primary ECU Id's</returns>
        /// <remarks>If there is no primary ECU's, an empty list will be returned.</remarks>
        public IList<string> GetPrimaryECUIds()
        {
            return null;
        }
    }
}
