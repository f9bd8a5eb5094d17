/*
 * Holds two integer-keyed string maps, one for names and one for operation arguments. Both are
 * created empty by the constructor and handed out by reference, so callers add to them directly.
 */
using System.Collections.Generic;

namespace Lookups
{
    internal class StringLookup
    {
        private Dictionary<int, string> nameMap;
        private Dictionary<int, string> operationArguments;

        public StringLookup()
        {
            // Setters are private and only called here, so neither getter returns null.
            SetOperationArguments(new Dictionary<int, string>());
            SetNameMap(new Dictionary<int, string>());
        }

        public Dictionary<int, string> GetNameMap()
        {
            return nameMap;
        }

        private void SetNameMap(Dictionary<int, string> value)
        {
            nameMap = value;
        }

        public Dictionary<int, string> GetOperationArguments()
        {
            return operationArguments;
        }

        private void SetOperationArguments(Dictionary<int, string> value)
        {
            operationArguments = value;
        }
    }


}
