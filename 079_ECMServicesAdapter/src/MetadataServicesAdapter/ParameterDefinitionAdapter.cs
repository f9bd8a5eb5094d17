/*
 * Exposes a parameter definition from the newer metadata API to COM clients through the older
 * IParameterDefinitionOld contract. Each property reads the wrapped definition at call time and
 * caches nothing. Identifiers are turned into strings with ToString, and the value type is cast
 * between the two enumerations.
 */
using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.MetadataServicesAdapter
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ECMServices.ParameterDefinition.1")]
    [Guid("205339AF-DBD8-49EE-A53B-F1D4D664E45C")]
    public class ParameterDefinitionAdapter : IParameterDefinitionOld
    {
        /// <summary>
        /// Set only by the constructor and dereferenced by every property except UnitsFamilyName,
        /// so a null adaptee fails only when one of those properties is read.
        /// </summary>
        private IParameterDefinition adaptee;

        public ParameterDefinitionAdapter(IParameterDefinition adaptee)
        {
            this.adaptee = adaptee;
        }

        /// <summary>
        /// Hands back the wrapped newer-API object, so code holding only the adapter can reach
        /// members the old contract lacks.
        /// </summary>
        public IParameterDefinition Adaptee
        {
            get { return adaptee; }
        }

        #region IParameterDefinitionOld Members

        public int Decimal
        {
            get { return adaptee.Decimal; }
        }

        public string ID
        {
            get { return adaptee.Id.ToString(); }
        }

        public string Name
        {
            get { return adaptee.Name; }
        }

        public float Precision
        {
            get { return adaptee.Precision; }
        }

        public string UnitsFamilyID
        {
            get { return adaptee.UnitFamilyId.ToString(); }
        }

        /// <summary>
        /// The definition does not carry the family's name (IUnitDefinitionsOld.get_UnitsFamilyName
        /// gives it), so this reads null.
        /// </summary>
        public string UnitsFamilyName
        {
            get { return null; }
        }

        public ParameterTypesEnum ValueType
        {
            // The cast goes through int, so the old enum receives the same underlying number
            // rather than a name match, and a number with no matching old member passes through
            // without an error.
            get { return (ParameterTypesEnum)(int)adaptee.ValueType; }
        }

        public string enumerationId
        {
            get { return adaptee.EnumerationId.ToString(); }
        }

        public string unitId
        {
            get { return adaptee.UnitId.ToString(); }
        }

        public string DisplayFormat
        {
            get { return adaptee.DisplayFormat; }
        }

        public string CurrentUnitID
        {
            get { return adaptee.CurrentUnitId.ToString(); }
        }

        #endregion
    }
}
