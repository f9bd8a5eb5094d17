using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.MetadataServicesAdapter
{

    // Disable NO_USAGE_WARNING
    // It is actually used for late binding by classes dependent on INSITE services.
    // This class is based on core class Enumeration
    /// <summary>
    /// Class that represents the characteristics of an ECM Enumeration.
    /// Instance of this class is used by program applications for late binding, callview applications, etc.
    /// </summary>
    [ComVisible(true)]
    [ProgId("ECMServices.Enumeration.1")]
    [Guid("F0843206-72F0-4CE1-843A-6DC4B7B967E9")]
    [ClassInterface(ClassInterfaceType.None)]
    public class EnumerationAdapter : IEnumerationOld
    {

        #region Members

        /// <summary>
        /// The constructor needs this adaptee, so COM clients obtain EnumerationAdapter only
        /// through EnumerationsAdapter methods.
        /// </summary>
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IEnumeration serviceAdaptee;   // INSITE core services adaptee

        // Key: Enum value (an integer type), Value: An Enum object of class EnumValue
        private Dictionary<int, ECMSERVICESAPILib.EnumValue> values;                // Generic Dictionary to store the values of ECM Enumeration  

        // Key: Enum name (a string type), Value: An Enum object of class EnumValue
        private Dictionary<string, ECMSERVICESAPILib.EnumValue> valueNames;         // Generic Dictionary to store the value names of ECM Enumeration


        #endregion

        #region Constructors and Other Methods

        /// <summary>
        /// Default constructor of class EnumerationAdapter for initializing the adaptee
        /// </summary>
        /// <param name="adaptee"> INSITE core service adaptee </param>
        public EnumerationAdapter(Torlalor.INSITE.Kernel.ECMServicesAPI.IEnumeration adaptee)
        {
            serviceAdaptee = adaptee;
        }
       
        #endregion
        
        #region Properties

        /// <summary>
        /// Returns an indexable collection of raw enumeration values.
        /// This property is used by existing parameter specification interfaces.
        /// </summary>
        /// <value> Collection of raw enumeration values </value>
        public COLLECTIONLib.BSTRCollection EnumRawValues
        {
            // Raw values come back as strings inside a BSTRCollection, because that is the form
            // older parameter specification callers read.
            get
            {
                return serviceAdaptee.EnumRawValues;
            }
        }

        /// <summary>
        /// Unique Enumeration Id
        /// </summary>
        public string ID
        {
            get
            {
                return serviceAdaptee.Id.ToString();
            }
        }

        /// <summary>
        /// Unique Enumeration Name; the kernel's enumerations have none, so it reads null.
        /// </summary>
        public string Name
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first index, starting index of the enum values.
        /// </summary>
        /// <value> First index of an enum value </value>
        public int StartingIndex
        {
            // Values is indexed from this number. For example, if StartingIndex is 2, the first
            // name in Values belongs to raw value 2. An enumeration without values starts at 0.
            get
            {
                return serviceAdaptee.RawValues.Count == 0 ? 0 : serviceAdaptee.RawValues.Min();
            }
        }

        /// <summary>
        /// Returns a string array containing an ordered list of enumeration names. 
        /// The order is list is indexed by the starting value and can contain skipped values.
        /// </summary>
        /// <value> A string array containing the order list of enum values </value>
        public COLLECTIONLib.BSTRCollection Values
        {
            // Names are ordered by raw value starting at StartingIndex, and gaps may appear where
            // values are skipped. Position therefore does not equal raw value unless StartingIndex
            // is 0 and nothing is skipped. A skipped value has an empty name.
            get
            {
                COLLECTIONLib.BSTRCollection names = new COLLECTIONLib.BSTRCollection();
                if (serviceAdaptee.RawValues.Count > 0)
                {
                    for (int rawValue = StartingIndex; rawValue <= serviceAdaptee.RawValues.Max(); rawValue++)
                    {
                        names.Add(serviceAdaptee.GetDisplayValueForEnum(rawValue));
                    }
                }
                return names;
            }
        }

        #endregion Properties

    }
}
