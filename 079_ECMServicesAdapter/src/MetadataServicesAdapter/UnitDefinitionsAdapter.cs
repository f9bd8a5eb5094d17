/*
 * Serves unit lookups to COM clients through the older string-keyed IUnitDefinitionsOld contract.
 * Each identifier is parsed with int.Parse before the call is delegated to the newer service. A
 * missing definition comes back as null rather than as an adapter around nothing.
 */
using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.MetadataServicesAdapter
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ECMServices.UnitDefinitions.1")]
    [Guid("554005C4-B60F-4C9E-8070-94E61151D78D")]
    public class UnitDefinitionsAdapter : IUnitDefinitionsOld
    {
        private IUnitDefinitions adaptee;

        public UnitDefinitionsAdapter(IUnitDefinitions adaptee)
        {
            this.adaptee = adaptee;
        }

        #region IUnitDefinitionsOld Members

        public IUnitDefinitionOld GetUnitDefinition(string unitId)
        {
            IUnitDefinition definition = adaptee.GetUnitDefinition(int.Parse(unitId));
            return definition == null ? null : new UnitDefinitionAdapter(definition);
        }

        /// <summary>
        /// Whatever the adaptee returns reaches the caller unwrapped. A non-numeric unitFamilyId
        /// throws from int.Parse before the adaptee is called.
        /// </summary>
        public string get_UnitsFamilyName(string unitFamilyId)
        {
            return adaptee.GetUnitsFamilyName(int.Parse(unitFamilyId));
        }

        #endregion
    }
}
