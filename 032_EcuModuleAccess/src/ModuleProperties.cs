using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace EcuModuleAccess
{
    /// <summary>
    /// The sources (ECUs) found on one module connection.
    /// </summary>
    internal class ModuleProperties : List<IECUProperties>, ISystemProperties
    {
        public ModuleProperties(int connectionId)
        {
            this.ConnectionId = connectionId;
        }

        public int ConnectionId { get; private set; }

        /// <summary>Null when no source has the address.</summary>
        public IECUProperties GetECUPropertiesBySourceAddress(int sourceAddress)
        {
            return this.Find(properties => properties.SourceAddress == sourceAddress);
        }
    }
}
