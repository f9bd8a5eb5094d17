/*
 * Adapts a newer-API usage definition to the older COM-visible IUsageDefinitionOld contract.
 * Scalar properties read straight through, with the identifier turned into a string. The parameter
 * list is converted into a BSTRCollection of strings.
 */
using System.Runtime.InteropServices;
using COLLECTIONLib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.MetadataServicesAdapter
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ECMServices.UsageDefinition.1")]
    [Guid("8B8493F3-6F16-4B80-8828-2178EF7FFBE8")]
    public class UsageDefinitionAdapter : IUsageDefinitionOld
    {
        private IUsageDefinition adaptee;

        public UsageDefinitionAdapter(IUsageDefinition adaptee)
        {
            this.adaptee = adaptee;
        }

        #region IUsageDefinition Members

        public string ID
        {
            get { return adaptee.Id.ToString(); }
        }

        public int ModuleType
        {
            // The old contract's ModuleType is filled from the adaptee's DetectType value.
            get { return adaptee.DetectType; }
        }

        public string Name
        {
            get { return adaptee.Name; }
        }

        #endregion

        #region IUsageDefinitionOld Members

        public BSTRCollection ParameterIDs
        {
            get
            {
                // A fresh collection is built on every read, so a caller's changes to it never
                // reach the adaptee, and each read makes a full pass. For example, parameters 4
                // and 9 yield "4" and "9".
                BSTRCollection parameterIds = new BSTRCollection();
                foreach (int parameterId in adaptee.Parameters)
                {
                    parameterIds.Add(parameterId.ToString());
                }
                return parameterIds;
            }
        }
        #endregion
    }
}
