using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.MetadataServicesAdapter
{
    // Disable NO_USAGE_WARNING
    // It is actually used for late binding by classes dependent on INSITE services.
    /// <summary>
    /// Class that contains a set of ECM enumeration definitions.
    /// Instance of this class is used by program applications for late binding, call view modules, etc.
    /// </summary>
    [ComVisible(true)]
    [ProgId("ECMServices.Enumerations.1")]
    [Guid("FE9D44EF-4428-452A-AB52-E62472FD499C")]
    [ClassInterface(ClassInterfaceType.None)]
    public class EnumerationsAdapter : IEnumerationsOld, IEnumerationReader
    {
        /// <summary>
        /// INSITE core service adaptee
        /// </summary>
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IEnumerations serviceAdaptee;
        /// <summary>
        /// The global:: prefix resolves the type from the root namespace, so it cannot be captured
        /// by a similarly named type in the current namespace.
        /// </summary>
        private global::ECMServicesAdapter.ConnectionServicesAdapters.ConnectionsAdapter connectionsAdapter;
        /// <summary>
        /// Static, so one reference is shared by all instances in the AppDomain and lives beyond
        /// any single adapter.
        /// </summary>
        private static EnumerationsAdapter enumerationsAdapter;

        #region Constructors and Other Methods

        /// <summary>
        /// Default constructor of class EnumerationsAdapter for initializing the core component adaptee
        /// </summary>
        /// <param name="adaptee"> INSITE core component object </param>
        public EnumerationsAdapter(Torlalor.INSITE.Kernel.ECMServicesAPI.IEnumerations adaptee)
        {
            serviceAdaptee = adaptee;
        }

        /// <summary>
        /// Gets or sets the collection of ECM connections.
        /// </summary>
        public global::ECMServicesAdapter.ConnectionServicesAdapters.ConnectionsAdapter Connections
        {
            // Callers that need connection-specific lookups, such as the GetEnumerationEx overload
            // that takes connectionID, depend on this being assigned first.
            get
            {
                return connectionsAdapter;
            }
            // Exposed as settable so managed code can attach the connections after construction.
            // The constructor does not take them.
            set
            {
                connectionsAdapter = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets enumeration wrapper method. It calls the corresponding core method of class EnumerationCollection.
        /// </summary>
        /// <param name="enumerationId"> ID for the enumeration </param>
        /// <returns> An Instance of class <see cref="EnumerationAdapter"/> </returns>
        public IEnumerationOld GetEnumeration(string enumerationId)
        {
            // GetEnumerationEx narrows the lookup by module type, and optionally by connection.
            // This overload takes only the ID.
            return Wrap(serviceAdaptee.GetEnumeration(int.Parse(enumerationId)));
        }

        /// <summary>
        /// An enumeration the metadata does not know gives null.
        /// </summary>
        private static IEnumerationOld Wrap(Torlalor.INSITE.Kernel.ECMServicesAPI.IEnumeration enumeration)
        {
            return enumeration == null ? null : new EnumerationAdapter(enumeration);
        }

        /// <summary>
        /// The name of a value of an enumeration, or the value itself as a string when the
        /// enumeration or the value is not defined.
        /// </summary>
        private static string GetValueName(Torlalor.INSITE.Kernel.ECMServicesAPI.IEnumeration enumeration, int value)
        {
            return (enumeration != null && enumeration.RawValues.Contains(value)) ? enumeration.GetDisplayValueForEnum(value) : value.ToString();
        }

        /// <summary>
        /// Gets module name, using the enum Id from the database for the specified module.
        /// </summary>
        /// <param name="enumerationId"> ID for an enumeration </param>
        /// <param name="ModuleType"> Module type for the enum </param>
        /// <returns> An Instance of the internal representation of the module name </returns>
        public string GetModuleNameFromEnum(string enumerationId, int ModuleType)
        {
            return GetValueName(serviceAdaptee.GetEnumeration(int.Parse(enumerationId)), ModuleType);
        }

        /// <summary>
        /// The method returns an enumeration from the specified module type, the contents of the returned enumeration
        /// is based upon which modules are present in the active set, and preset that the returned enumeration is compatible with.
        /// </summary>
        /// <param name="enumerationId"> ID for the enumeration </param>
        /// <param name="moduleId"> Module type for the enumeration </param>
        /// <returns> An Instance of class <see cref="EnumerationAdapter"/> </returns>
        public IEnumerationOld GetEnumerationEx(string enumerationId, int moduleId)
        {
            return GetEnumeration(enumerationId);
        }

        /// <summary>
        /// The method returns an enumeration from the specified module type, the contents of the returned enumeration
        /// is based upon which modules are present in the active set, and preset that the returned enumeration is compatible
        /// with the connection specified.
        /// </summary>
        /// <param name="enumerationId"> ID for the enumeration </param>
        /// <param name="moduleId"> Module type for the enumeration </param>
        /// <param name="connectionID"> ECM Connection Id </param>
        /// <returns> An Instance of class <see cref="EnumerationAdapter"/> </returns>
        public IEnumerationOld GetEnumerationEx(string enumerationId, int moduleId, string connectionID)
        {
            // This adds connectionID to the four-argument form. The overloads differ only by
            // arity, which late-bound COM callers must match exactly.
            return Wrap(serviceAdaptee.GetEnumeration(int.Parse(enumerationId), int.Parse(connectionID)));
        }
        
        /// <summary>
        /// Returns the string name of a specific value of an enumeration.
        /// If the value is not defined in the enumeration then the string version of the value is returned. 
        /// </summary>
        /// <param name="enumId"> Enum ID </param>
        /// <param name="value"> Raw value </param>
        /// <param name="bstrDisplayValue"> Corresponding Display value </param>
        public void GetValueNameFromEnum(int enumId, int value, out string bstrDisplayValue)
        {
            bstrDisplayValue = GetValueName(serviceAdaptee.GetEnumeration(enumId), value);
        }

        /// <summary>
        /// Returns the string name of a specific value of an enumeration. If the value is not defined in the 
        /// enumeration then the string version of the value is returned.
        /// </summary>
        /// <param name="enumId"> Enum ID </param>
        /// <param name="value"> Raw value </param>
        /// <param name="moduleId"> Module type </param>
        /// <param name="bstrDisplayValue"> Corresponding Display value </param>
        public void GetValueNameFromEnumEx(int enumId, int value, int moduleId, out string bstrDisplayValue)
        {
            bstrDisplayValue = GetValueName(serviceAdaptee.GetEnumeration(enumId), value);
        }

        /// <summary>
        /// Returns the string name of a specific value of an enumeration.
        /// If the value is not defined in the enumeration then the string version of the value is returned. 
        /// </summary>
        /// <param name="enumId"> Enum ID </param>
        /// <param name="value"> Raw value </param>
        /// <param name="moduleId"> Module type </param>
        /// <param name="connectionID"> ECM Connection Id </param>
        /// <param name="bstrDisplayValue"> Corresponding Display value </param>
        public void GetValueNameFromEnumEx(int enumId, int value, int moduleId, string connectionID, out string bstrDisplayValue)
        {
            bstrDisplayValue = GetValueName(serviceAdaptee.GetEnumeration(enumId, int.Parse(connectionID)), value);
        }

        #endregion Methods
    }
}
