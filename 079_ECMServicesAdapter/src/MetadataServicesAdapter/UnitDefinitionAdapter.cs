/*
 * Wraps a newer-API unit definition for COM clients as IUnitDefinitionOld, reading each property
 * from the adaptee on demand. Only the identifier is converted, via ToString, and the long and
 * short names pass through as they are.
 */
using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.MetadataServicesAdapter
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ECMServices.UnitDefinition.1")]
    [Guid("E2BA65AC-D482-4429-ACDE-D543CA242680")]
    public class UnitDefinitionAdapter : IUnitDefinitionOld
    {
        /// <summary>
        /// Set only by the constructor and dereferenced by every property.
        /// </summary>
        private IUnitDefinition adaptee;

        public UnitDefinitionAdapter(IUnitDefinition adaptee)
        {
            this.adaptee = adaptee;
        }

        #region IUnitDefinitionOld Members

        public string ID
        {
            get { return adaptee.Id.ToString(); }
        }

        public string LongName
        {
            get { return adaptee.LongName; }
        }

        public string ShortName
        {
            get { return adaptee.ShortName; }
        }

        #endregion
    }
}
