/*
 * Answers unit lookups from the XML provider of the MetadataProvider it is given: a unit's short
 * and long names, and the name of a unit family.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// The units of the metadata, named by the units resource.
    /// </summary>
    internal class UnitDefinitions : IUnitDefinitions
    {
        private MetadataProvider _provider;

        public UnitDefinitions(MetadataProvider provider)
        {
            _provider = provider;
        }

        public IUnitDefinition GetUnitDefinition(int unitId)
        {
            string shortName = _provider.XmlProvider.GetUnitShortName(unitId);
            // A unit whose short name is empty gets no definition and null is returned; otherwise
            // the short and long names are both read by the unit id.
            return shortName.Length != 0 ? new UnitDefinition(unitId, shortName, _provider.XmlProvider.GetUnitLongName(unitId)) : null;
        }

        public string GetUnitsFamilyName(int unitFamilyId)
        {
            return _provider.XmlProvider.GetUnitsFamilyName(unitFamilyId);
        }
    }
}
