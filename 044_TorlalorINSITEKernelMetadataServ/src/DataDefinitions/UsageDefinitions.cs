using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// The usages of the ICL data files. A pre-GTIS4.5 ECU type is its ICL detect type, so both
    /// kinds of id select the same usages.
    /// </summary>
    internal class UsageDefinitions : IUsageDefinitions
    {
        private MetadataProvider provider;

        public UsageDefinitions(MetadataProvider provider)
        {
            this.provider = provider;
        }

        public IUsageDefinition GetUsageDefinition(int ecuType, int usageId)
        {
            return this.provider.GetUsageDefinition(ecuType, usageId);
        }

        /// <summary>
        /// The usages of a pre-GTIS4.5 ECU do not differ between connections or ECUs.
        /// </summary>
        public IUsageDefinition GetUsageDefinition2(long connectionId, int ecuType, int usageId, int ecuId)
        {
            return this.GetUsageDefinition(ecuType, usageId);
        }

        public IList<int> GetUsages(int ecuType)
        {
            return this.provider.DatafileMetadataProvider.GetUsages(ecuType);
        }

        public bool IsUsagePresent(int ecuType, int usageId)
        {
            return this.GetUsages(ecuType).Contains(usageId);
        }

        public IList<int> GetUsagesForParameter(int ecuType, int parameterId)
        {
            return this.GetUsages(ecuType).Where(usageId => this.ParameterHasUsage(ecuType, usageId, parameterId)).ToList();
        }

        public bool ParameterHasUsage(int ecuType, int usageId, int parameterId)
        {
            return this.provider.DatafileMetadataProvider.GetUsageParameters(usageId, ecuType).Contains(parameterId);
        }

        public bool ParameterHasUsageFromDetectType(int detectType, int usageId, int parameterId)
        {
            return this.ParameterHasUsage(detectType, usageId, parameterId);
        }
    }
}
