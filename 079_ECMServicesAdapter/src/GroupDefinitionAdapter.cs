/*
 * Holds a COM-visible group definition: a numbered id, a settable name, a list of parameter ids
 * and a write-data adapter for the group. Ids come from a counter shared by every instance, so the
 * first group made in the process gets "1" and the next "2". Removing a parameter drops it from
 * both the id list and the write data.
 */
using System.Runtime.InteropServices;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("566B25EF-B188-4A7B-A1C7-01108ADB9FFE")]
    [ProgId("ECMServices.GroupDefinition.1")]
    [ComVisible(true)]
    public class GroupDefinitionAdapter : IGroupDefinition
    {
        /// <summary>
        /// Shared by all instances; each construction reads it and then increments it.
        /// </summary>
        private static int idNumber = 1;

        private int queryHandle = 0;

        string groupDefId = null;
        string name = null;
        COLLECTIONLib.BSTRCollection parameterIds = new COLLECTIONLib.BSTRCollection();

        Torlalor.INSITE.Kernel.ECMServicesAPI.IParameterGroup parameterGroup = null;
        Query<int> queryManager = null;
        GroupWriteDataAdapter groupWriteDataAdapter = null;

        /// <summary>
        /// The group of the parameter ids of the collection (null: none), under the next id; its
        /// group and query handle stay unset.
        /// </summary>
        public GroupDefinitionAdapter(COLLECTIONLib.BSTRCollection pCollection)
        {
            groupDefId = (idNumber++).ToString();
            if (pCollection != null)
            {
                parameterIds.AddRange(pCollection);
            }
            groupWriteDataAdapter = new GroupWriteDataAdapter();
        }

        public Torlalor.INSITE.Kernel.ECMServicesAPI.IParameterGroup ParameterGroup => 
            parameterGroup;

        public GroupWriteDataAdapter GroupWriteDataAdapter => groupWriteDataAdapter;

        /// <summary>
        /// Only the id list grows here; the write data is left unchanged.
        /// </summary>
        public void Add(string ParameterID)
        {
            parameterIds.Add(ParameterID);
        }

        public IGroupWriteData GroupWriteData => groupWriteDataAdapter;

        public string ID => groupDefId;

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public COLLECTIONLib.BSTRCollection ParameterIDs => 
            parameterIds;

        public void Remove(string ParameterID)
        {
            // Both are updated so the write data does not keep a parameter the group no longer
            // lists.
            parameterIds.Remove(ParameterID);
            groupWriteDataAdapter.RemoveParameter(ParameterID);
        }
    }
}
