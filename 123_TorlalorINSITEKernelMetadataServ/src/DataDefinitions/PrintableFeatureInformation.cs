using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// Contains information about the printable feature 
    /// </summary>
    internal class PrintableFeatureInformation : IPrintableFeatureInformation
    {
        #region Private Fields

        /// <summary>
        /// Only the feature id is fixed at construction; every other field starts at its default
        /// (zero, Guid.Empty or null) until set from inside the assembly.
        /// </summary>
        private int _featureId;
        private int _resourceId;
        private Guid _featureGUID;
        private Guid _parentObjectGUID;
        private string _toolFormatFileName;
        private string _additionalXml;
        private int _i18nRequired;
        private string _parentObjectName;
        private string _assemblyName;
        private string _resourceAssemblyName;

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Creates an object with the specified Feature Id
        /// </summary>
        /// <param name="id">Feature ID</param>
        public PrintableFeatureInformation(int id)
        {
            _featureId = id;
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// List of ECM detect types in which a feature is supported
        /// </summary>
        internal List<int> SupportedInDetectTypes { get; set; }

        /// <summary>
        /// List of ECM module types in which a feature is supported
        /// </summary>
        internal List<int> SupportedInModuleTypes { get; set; }

        /// <summary>
        /// List of TIS id's supported by a system
        /// </summary>
        internal List<int> TISIds { get; set; }

        /// <summary>
        /// Gets or sets the ID to the configuration task for the feature.
        /// A default value of zero is considered as unknown.
        /// </summary>
        internal int ConfigTISId { get; set; }

        /// <summary>
        /// Gets or sets the IUTL, CWB_MOD or CWB type.
        /// </summary>
        internal string TISType { get; set; }

        #endregion

        #region Interface Properties

        /// <summary>
        /// Gets the feature id.
        /// </summary>
        public int Id
        {
            get { return _featureId; }
        }

        /// <summary>
        /// Gets or sets the Resource ID.  A default value of zero is considered as unknown.
        /// </summary>
        public int ResourceId
        {
            // Zero is the constructor default, which the summary treats as unknown.
            get { return _resourceId; }
            internal set { _resourceId = value; }
        }

        /// <summary>
        /// Get or sets the unique Guid for the feature id. A default value of Guid.Empty is considered as unknown.
        /// </summary>
        public Guid FeatureGUID
        {
            get { return _featureGUID; }
            internal set { _featureGUID = value; }
        }

        /// <summary>
        /// Gets or sets the unique Guid for the parent object that contains the
        /// code to be loaded.A default value of Guid.Empty is considered as unknown.
        /// </summary>
        public Guid ObjectGUID
        {
            get { return _parentObjectGUID; }
            internal set { _parentObjectGUID = value; }
        }

        /// <summary>
        /// Gets or sets the file name to the tool format code.
        /// This property value is set to String.Empty if the tool does not support tool format.
        /// </summary>
        public string ToolFormatFileName
        {
            // The string fields start as null, not String.Empty, so the empty value described
            // below holds only once a setter has assigned it.
            get { return _toolFormatFileName; }
            internal set { _toolFormatFileName = value; }
        }

        /// <summary>
        /// Gets or sets the additional XML.  This property is set to String.Empty
        /// if there is no addition XML related for the feature id.
        /// </summary>
        public string AdditionalXml
        {
            get { return _additionalXml; }
            internal set { _additionalXml = value; }
        }

        /// <summary>
        /// Gets or sets a flag that determines if local language strings are required.
        /// </summary>
        public int I18NRequired
        {
            // Kept as an int flag rather than a bool; the shown code does not restrict it to zero
            // or one.
            get { return _i18nRequired; }
            internal set { _i18nRequired = value; }
        }

        /// <summary>
        /// Gets or sets the name of the parent object (element) where feature code exists. A default value of String.Empty is considered as unknown.
        /// </summary>
        public string ObjectName
        {
            get { return _parentObjectName; }
            internal set { _parentObjectName = value; }
        }

        /// <summary>
        /// Gets or sets the name of the assembly that implements the featured code. A default value of String.Empty is considered as unknown.
        /// </summary>
        public string AssemblyName
        {
            get { return _assemblyName; }
            internal set { _assemblyName = value; }
        }

        /// <summary>
        /// Gets or sets the name of the assembly that has implemented resources. A default value of String.Empty is considered as unknown.
        /// </summary>
        public string ResourceAssemblyName
        {
            get { return _resourceAssemblyName; }
            internal set { _resourceAssemblyName = value; }
        }

        #endregion Interface Properties
    }
}
