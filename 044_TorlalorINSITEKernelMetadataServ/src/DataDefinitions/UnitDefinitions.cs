/*
 * Hands unit requests to the shared MetadataProvider. Each unit lookup builds a new UnitDefinition
 * from the XML resources, and family names come straight from the XML provider, with nothing
 * cached here.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// Unit definitions from the XML resources.
    /// </summary>
    internal class UnitDefinitions : IUnitDefinitions
    {
        private MetadataProvider provider;

        public UnitDefinitions(MetadataProvider provider)
        {
            this.provider = provider;
        }

        public IUnitDefinition GetUnitDefinition(int unitId)
        {
            return this.provider.GetUnitDefinition(unitId);
        }

        public string GetUnitsFamilyName(int unitFamilyId)
        {
            return this.provider.XMLMetadataProvider.GetUnitsFamilyName(unitFamilyId);
        }
    }
}
