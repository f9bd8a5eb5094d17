using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.MetadataServicesAdapter
{
    /// <summary>
    /// COM clients locate this class by the ProgId and Guid below, so changing either breaks
    /// already-registered clients. ClassInterfaceType.None means COM sees only
    /// IParameterDefinitionOld, not the class's own public members.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ECMServices.ParameterDefinition.1")]
    [Guid("205339AF-DBD8-49EE-A53B-F1D4D664E45C")]
    public class ParameterDefinitionAdapter : IParameterDefinitionOld
    {
        private IParameterDefinition adaptee;

        /// <summary>
        /// Wraps a newer parameter definition so that older COM clients can read it through the
        /// legacy interface.
        /// </summary>
        public ParameterDefinitionAdapter(IParameterDefinition adaptee)
        {
        }

        /// <summary>
        /// Not part of IParameterDefinitionOld, so COM clients cannot reach it through this class.
        /// </summary>
        public IParameterDefinition Adaptee
        {
            get { return null; }
        }

        #region IParameterDefinitionOld Members

        public int Decimal
        {
            get { return 0; }
        }

        public string ID
        {
            get { return null; }
        }

        public string Name
        {
            get { return null; }
        }

        public float Precision
        {
            get { return 0; }
        }

        public string UnitsFamilyID
        {
            get { return null; }
        }

        public string UnitsFamilyName
        {
            get { return null; }
        }

        public ParameterTypesEnum ValueType
        {
            get { return default(ParameterTypesEnum); }
        }

        public string enumerationId
        {
            get { return null; }
        }

        public string unitId
        {
            get { return null; }
        }

        public string DisplayFormat
        {
            get { return null; }
        }

        public string CurrentUnitID
        {
            get { return null; }
        }

        #endregion
    }
}
