using System.Runtime.InteropServices;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter
{
    /// <summary>
    /// COM-creatable through its ProgId and exposed only as IGroupDefinition.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("566B25EF-B188-4A7B-A1C7-01108ADB9FFE")]
    [ProgId("ECMServices.GroupDefinition.1")]
    [ComVisible(true)]
    public class GroupDefinitionAdapter : IGroupDefinition
    {
        /// <summary>
        /// Static, so one counter is shared by every instance in the AppDomain. It starts at 1.
        /// </summary>
        private static int idNumber = 1;

        private int queryHandle = 0;

        string groupDefId = null;

        Torlalor.INSITE.Kernel.ECMServicesAPI.IParameterGroup parameterGroup = null;
        Query<int> queryManager = null;
        GroupWriteDataAdapter groupWriteDataAdapter = null;

        /// <summary>
        /// The collection is not read, so a new instance keeps its field defaults: a null id, a
        /// null group and a query handle of 0.
        /// </summary>
        public GroupDefinitionAdapter(COLLECTIONLib.BSTRCollection pCollection)
        {
        }

        public Torlalor.INSITE.Kernel.ECMServicesAPI.IParameterGroup ParameterGroup => 
            null;

        public GroupWriteDataAdapter GroupWriteDataAdapter => null;

        public void Add(string ParameterID)
        {
        }

        public IGroupWriteData GroupWriteData => null;

        public string ID => null;

        /// <summary>
        /// The setter discards the value and the getter returns null, so a name set here is not
        /// read back.
        /// </summary>
        public string Name
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public COLLECTIONLib.BSTRCollection ParameterIDs => 
            null;

        public void Remove(string ParameterID)
        {
        }
    }
}
