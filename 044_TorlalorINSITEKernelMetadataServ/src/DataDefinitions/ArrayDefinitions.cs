/*
 * Caches array definitions per detect type and array id, so in single-threaded use the provider is
 * asked once per pair. GetArrayDefinition fills the two dictionary levels on demand. The Core II
 * lookup is not supported here.
 */
using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// Lookup of array definitions, keyed first by detect type and then by array id, filled from
    /// the provider on first request.
    /// </summary>
    internal class ArrayDefinitions : IArrayDefinitions
    {
        #region Fields
        private MetadataProvider m_metadataMapsProvider;
        /// <summary>
        /// The outer key is the detect type and the inner key is the array id; inner maps are
        /// created on first use and never removed.
        /// </summary>
        private Dictionary<int, Dictionary<int, IArrayDefinition>> m_arrays;
        #endregion //Fields
        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArrayDefinitions(MetadataProvider provider)
        {
            this.m_metadataMapsProvider = provider;
            this.m_arrays = new Dictionary<int, Dictionary<int, IArrayDefinition>>();
        }

        #endregion //Constructors

        #region IArrayDefinition members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IArrayDefinition GetArrayDefinition(int arrayId, int detectType)
        {
            Dictionary<int, IArrayDefinition> arrays;
            // A detect type seen for the first time gets an empty inner map, which is stored
            // before the array lookup so later calls reuse it.
            if (!this.m_arrays.TryGetValue(detectType, out arrays))
            {
                arrays = new Dictionary<int, IArrayDefinition>();
                this.m_arrays[detectType] = arrays;
            }

            IArrayDefinition d;
            if (!arrays.TryGetValue(arrayId, out d))
            {
                // Whatever the provider returns, including null, is stored, so a missing
                // definition is not requested again. For example, a first call for array 7 with
                // detect type 2 asks the provider, and a second call returns the cached value.
                d = this.m_metadataMapsProvider.GetArrayDefinition(arrayId, detectType);
                arrays[arrayId] = d;
            }

            return d;
        }

        #endregion // IArrayDefinition

        /// <summary>Core II array layouts are GTIS4.5 metadata.</summary>
        public ICoreIIArrayInformation GetCoreIIArrayInformation(int arrayId)
        {
            // Every call throws NotSupportedException, whatever the id.
            throw new NotSupportedException();
        }
    }
}
