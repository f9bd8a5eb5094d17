/*
 * Declares a cache for parameter lookups built from definitions, enumerations and modules; as
 * written, the constructor stores nothing and every lookup returns null or zero for any input.
 */
using ECMSERVICESAPILib;
using System.Collections.Generic;

namespace ParameterCatalog
{
    internal class ParameterCatalogCache
    {
        private object parameterDefinitions;
        private object enumerations;
        private object modules;
        private object context;
        /// <summary>
        /// Maps an int key to a string-keyed table of doubles; nothing in this class reads or fills
        /// it.
        /// </summary>
        private Dictionary<int, Dictionary<string, double>> scaleCache;

        public ParameterCatalogCache(IParameterDefinitionsOld parameterDefinitions, IEnumerationsOld enumerations, IModules modules) { }
        public object LookupParameter(string parameterName, string moduleId, string value) { return null; }
        /// <summary>
        /// Returns 0 for any name, including null.
        /// </summary>
        private int GetParameterId(string parameterName) { return 0; }
        private object FindDefinition(int parameterId, string moduleId) { return null; }
        private object LookupDefinition(string parameterName, string moduleId, string value) { return null; }
        private object FindEnumeration(int enumerationId, string value) { return null; }
    }
}
