/*
 * Exposes the newer usage-definitions service to COM clients through the older
 * IUsageDefinitionsOld contract. Each method parses its string IDs with int.Parse and reorders the
 * arguments so the module type comes first. Results then pass through one of two private helpers:
 * Wrap for single definitions and ToCollection for ID lists. The class keeps no state beyond the
 * adaptee, so its calls may come in any order.
 */
using System.Runtime.InteropServices;
using COLLECTIONLib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.MetadataServicesAdapter
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ECMServices.UsageDefinitions.1")]
    [Guid("9D5861CC-FA17-425F-B516-006D165CB82A")]
    public class UsageDefinitionsAdapter : IUsageDefinitionsOld
    {
        private IUsageDefinitions adaptee;

        public UsageDefinitionsAdapter(IUsageDefinitions adaptee)
        {
            this.adaptee = adaptee;
        }

        /// <summary>
        /// Copies the IDs in list order into a new BSTRCollection of strings, so [3, 12] becomes
        /// "3", "12" and an empty list gives an empty collection.
        /// </summary>
        private static BSTRCollection ToCollection(System.Collections.Generic.IList<int> ids)
        {
            BSTRCollection collection = new BSTRCollection();
            foreach (int id in ids)
            {
                collection.Add(id.ToString());
            }
            return collection;
        }

        /// <summary>
        /// Keeps null as null so the COM caller sees a missing usage rather than an adapter around
        /// nothing.
        /// </summary>
        private static IUsageDefinitionOld Wrap(IUsageDefinition definition)
        {
            return definition == null ? null : new UsageDefinitionAdapter(definition);
        }

        #region IUsageDefinitionsOld Members

        public IUsageDefinitionOld GetUsageDefinition(string usageId, int ModuleType)
        {
            return Wrap(adaptee.GetUsageDefinition(ModuleType, int.Parse(usageId)));
        }

        /// <summary>
        /// connectionID and ecuId are forwarded untouched, and only usageId is parsed; it moves to
        /// third place in the adaptee's call.
        /// </summary>
        public IUsageDefinitionOld GetUsageDefinition2(int connectionID, string usageId, int ModuleType, int ecuId)
        {
            return Wrap(adaptee.GetUsageDefinition2(connectionID, ModuleType, int.Parse(usageId), ecuId));
        }

        public BSTRCollection GetUsages(int ModuleType)
        {
            return ToCollection(adaptee.GetUsages(ModuleType));
        }

        public BSTRCollection GetUsagesForParameter(int ModuleType, string ParameterID)
        {
            return ToCollection(adaptee.GetUsagesForParameter(ModuleType, int.Parse(ParameterID)));
        }

        public bool ParameterHasUsage(int ModuleType, string usageId, string ParameterID)
        {
            return adaptee.ParameterHasUsage(ModuleType, int.Parse(usageId), int.Parse(ParameterID));
        }

        public bool ParameterHasUsageFromDetectType(int detectType, string usageId, string ParameterID)
        {
            return adaptee.ParameterHasUsageFromDetectType(detectType, int.Parse(usageId), int.Parse(ParameterID));
        }
        #endregion


    }
}
