using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// Lookup of array definitions, keyed first by one int and then by a second; the provider and
    /// the nested map are never assigned in this class.
    /// </summary>
    internal class ArrayDefinitions : IArrayDefinitions
    {
        #region Fields
        private MetadataProvider m_metadataMapsProvider;
        private Dictionary<int, Dictionary<int, IArrayDefinition>> m_arrays;
        #endregion //Fields
        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArrayDefinitions(MetadataProvider provider)
        {
        }

        #endregion //Constructors

        #region IArrayDefinition members

        /// <summary>
        /// Returns null for every id and detect type, so callers must treat null as not found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IArrayDefinition GetArrayDefinition(int arrayId, int detectType)
        {
            IArrayDefinition d = null;

            return d;
        }

        #endregion // IArrayDefinition
    }
}
