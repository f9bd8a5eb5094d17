/*
 * Resolves enumerations through a cache nested three levels deep, keyed by enumeration id, then
 * connection id, then ECU id. Each lookup goes through GetOrCreate; only the innermost level asks
 * the metadata provider to build an enumeration, while the outer levels only add empty
 * dictionaries.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.Common;
using Torlalor.INSITE.Kernel.CommunicationServices;

using COLLECTIONLib;
using Torlalor.INSITE.MessageLogger;
using System.Runtime.CompilerServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    internal class Enumerations :IEnumerations
    { 
        #region Accessors/Mutators

        private MetadataProvider _metadataProvider;

        #endregion

        #region Constructors/Initialization

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Enumerations(MetadataProvider provider)
        {
            _metadataProvider = provider;
        }

        #endregion

        /// <summary>
        /// The same enumeration id under another connection or ECU gets a separate entry.
        /// </summary>
        private Dictionary<int, Dictionary<int, Dictionary<int, IEnumeration>>> _dictionary = new Dictionary<int, Dictionary<int, Dictionary<int, IEnumeration>>>();

        /// <summary>
        /// Callers that omit connectionId and ecuId both land on key 0, so GetEnumeration(5) and
        /// GetEnumeration(5, 0, 0) resolve the same slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumeration GetEnumeration(int enumerationId, int connectionId = 0, int ecuId = 0)
        {
            var xEnumerationDictionary = _dictionary.GetOrCreate(
                enumerationId, _ =>
                new Dictionary<int, Dictionary<int, IEnumeration>>());
            var xConnectionDictionary = xEnumerationDictionary.GetOrCreate(
                connectionId, _ =>
                new Dictionary<int, IEnumeration>());

            // The provider is called only when this ECU id has no entry, and it receives all three
            // ids.
            var xEnumeration = xConnectionDictionary.GetOrCreate(ecuId, _ =>
                _metadataProvider.CreateEnumeration(enumerationId, connectionId, ecuId));

            return xEnumeration;
        }
        
    } // class
}
