using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using COLLECTIONLib;
using Torlalor.INSITE.Kernel.Common;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// Maps raw coded values of one enumeration to display text for a given connection and ECU. The
    /// dictionary passed in is kept by reference, so later changes to it show through RawValues,
    /// DisplayValues and lookups.
    /// </summary>
    internal class Enumeration : IEnumeration
    {
        #region Private/Protected Member Variables

        protected int _Id;
        protected IDictionary<int, string> _enumValues;
        protected int _connectionId;
        protected int _ecuId;
        private StringCollection<int> _rawValues;
        private StringCollection<string> _displayValues;

        #endregion

        #region Static/Shared Member Variables

        /// <summary>
        /// Shared by every instance; nothing in this class reads it, so setting it has no effect on
        /// lookups here.
        /// </summary>
        private static MetadataProvider _provider;

        /// <summary>
        /// Provider variable
        /// </summary>
        public static MetadataProvider Provider
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _provider; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _provider = value; }
        }

        #endregion

        #region Construction/Initialization

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Enumeration(int Id, IDictionary<int, string> enumValues, int connectionId, int ecuId)
        {
            _Id = Id;
            _enumValues = enumValues;
            _connectionId = connectionId;
            _ecuId = ecuId;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the enumeration Id
        /// </summary>
        /// <value>The enumeration id</value>
        public int Id
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _Id; }
        }

        /// <summary>
        /// Returns true if the enumeration values are dynamic; otherwise false
        /// </summary>
        public virtual bool IsDynamic
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return false; }
        }

        /// <summary>
        /// Gets the raw values for the enumeration.  This is a list of all raw values that exist in
        /// the enumeration.
        /// </summary>
        /// <returns>Raw values as a standard list</returns>
        public virtual IList<int> RawValues
        {
            // A new list on each call, so callers may change it without touching the dictionary.
            // Order follows the dictionary's key order.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return new List<int>(_enumValues.Keys); }
        }

        /// <summary>
        /// Gets the raw values for the enumeration
        /// </summary>
        /// <returns>Raw values as a BSTR list</returns>
        public BSTRCollection EnumRawValues
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification="Small memory - reference counting garbage collected")]
            get
            {
                // The collection handed out is also kept in a field, so each call replaces the one
                // the previous call kept.
                _rawValues = new StringCollection<int>(new List<int>(RawValues));

                return _rawValues;
            }
        }

        /// <summary>
        /// Gets the display values for the enumeration
        /// </summary>
        /// <returns>Display values as a BSTR list</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Small memory - reference counting garbage collected")]
        public BSTRCollection EnumDisplayValues
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Built from DisplayValues, so its order matches EnumRawValues position by
                // position as long as the dictionary is not changed between the two calls.
                _displayValues = new StringCollection<string>(new List<string>(DisplayValues));

                return _displayValues;
            }
        }

        /// <summary>
        /// Gets the display values for the enumeration
        /// </summary>
        /// <value>All of the display values</value>
        public virtual IList<string> DisplayValues
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Each key comes from the dictionary itself, so TryGetValue always succeeds and
                // the list has one entry per key.
                var xEnumCollection = new List<string>(_enumValues.Count);
                foreach (int key in _enumValues.Keys)
                {
                    string xValue;
                    if (_enumValues.TryGetValue(key, out xValue))
                    {
                        xEnumCollection.Add(xValue);
                    }
                }

                return xEnumCollection;
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Given a raw enum value, finds an enum.  Returns empty string if enum doesn't exist
        /// </summary>
        /// <param name="rawValue">the raw value to search the enum for</param>
        /// <returns>the string associated with the value, or empty string if not found</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string GetDisplayValueForEnum(int rawValue)
        {
            string xEnumDisplay;

            // An unknown raw value gives an empty string rather than an exception, so callers
            // cannot tell a missing value from one whose text is empty.
            if (_enumValues.TryGetValue(rawValue, out xEnumDisplay) == false)
            {
                xEnumDisplay = String.Empty;
            }

            return xEnumDisplay;
        }

        /// <summary>
        /// Given a display value returns the corresponding raw value
        /// </summary>
        /// <param name="displayValue">value displayed to the user</param>
        /// <returns>raw value of the enumeration</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int GetRawValue(string displayValue)
        {
            // int.MinValue marks "not found"; callers must check for it, since it could also be a
            // real raw value.
            int xRawValue = int.MinValue;

            foreach (KeyValuePair<int, string> xKVP in _enumValues)
            {
                // A null or empty display value never matches, so it always yields int.MinValue.
                // When several raw values share the same text, the first one met in dictionary
                // order wins.
                if (xKVP.Value == displayValue && String.IsNullOrEmpty(displayValue) == false)
                {
                    xRawValue = xKVP.Key;
                    break;
                }
            }

            return xRawValue;
        }


        #endregion
    } // class

    /// <summary>
    /// Represents a BSTR collection that cannot be modified.  Assumes ownership of the collection that it is passed.
    /// </summary>
    internal class StringCollection<T> : BSTRCollection, IBSTRCollection
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StringCollection()
            : base()
        {

        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StringCollection(List<T> items)
            : base()
        {
            AddRange(items.ConvertAll((T item) => item.ToString()));
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string get_Item(int Item)
        {
            // Indexed access for COM callers; an index out of range throws
            // ArgumentOutOfRangeException.
            return this[Item];                
        }
    } // class
}
