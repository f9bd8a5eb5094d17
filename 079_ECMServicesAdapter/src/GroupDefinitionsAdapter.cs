using System.Collections.Generic;
using System.Runtime.InteropServices;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("54E5F7A0-DA3B-42A5-8D71-A0C610BAD3A6")]
    [ProgId("ECMServices.GroupDefinitions.1")]
    [ComVisible(true)]
    public class GroupDefinitionsAdapter : IGroupDefinitions
    {
        /// <summary>
        /// Created once when the type initializes. The private constructor stops other managed code
        /// from making a second one.
        /// </summary>
        private static GroupDefinitionsAdapter instance = new GroupDefinitionsAdapter();
        private Dictionary<string, GroupDefinitionAdapter> itemsDictionary = new Dictionary<string, GroupDefinitionAdapter>();

        /// <summary>
        /// The one instance.
        /// </summary>
        public static GroupDefinitionsAdapter GroupDefinitions => 
            instance;

        private GroupDefinitionsAdapter()
        {
        }

        /// <summary>
        /// Null for an id never added.
        /// </summary>
        public GroupDefinitionAdapter GetGroupDefinition(string groupDefId)
        {
            GroupDefinitionAdapter groupDefinition;
            itemsDictionary.TryGetValue(groupDefId, out groupDefinition);
            return groupDefinition;
        }

        /// <summary>
        /// A new group definition of the parameter ids given, under a new id.
        /// </summary>
        public IGroupDefinition Add(COLLECTIONLib.BSTRCollection pCollection)
        {
            GroupDefinitionAdapter groupDefinition = new GroupDefinitionAdapter(pCollection);
            itemsDictionary.Add(groupDefinition.ID, groupDefinition);
            return groupDefinition;
        }

        public int Count =>  itemsDictionary.Count;

        public void Remove(string groupId)
        {
            itemsDictionary.Remove(groupId);
        }

        /// <summary>
        /// A group definition by its id (a string) or by its position (a number); null when there is none.
        /// </summary>
        public IGroupDefinition get_GroupDefinition(object key)
        {
            if (key is string)
            {
                return GetGroupDefinition((string)key);
            }
            int index = System.Convert.ToInt32(key);
            return (index >= 0 && index < itemsDictionary.Count) ? new List<GroupDefinitionAdapter>(itemsDictionary.Values)[index] : null;
        }

        public bool IsGroupDefinitionPresent(string groupDefinitionID)
        {
            return groupDefinitionID != null && itemsDictionary.ContainsKey(groupDefinitionID);
        }
    }
}
