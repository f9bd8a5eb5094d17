using System.Runtime.InteropServices;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter
{
    /// <summary>
    /// The parameters of a group definition that have a value to write.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class GroupWriteDataAdapter : IGroupWriteData
    {
        private COLLECTIONLib.BSTRCollection parameterIds = new COLLECTIONLib.BSTRCollection();

        public COLLECTIONLib.BSTRCollection ParameterIDs => parameterIds;

        public bool HasDesiredValue(string ParameterID)
        {
            return parameterIds.Contains(ParameterID);
        }

        public void RemoveParameter(string ParameterID)
        {
            parameterIds.Remove(ParameterID);
        }
    }
}
