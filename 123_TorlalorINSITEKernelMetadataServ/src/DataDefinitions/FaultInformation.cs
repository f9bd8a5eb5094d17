using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using COLLECTIONLib;
using Torlalor.INSITE.Kernel.Common;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices.Logging;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{   
    /// <summary>
    /// A stored fault's codes and description. The localized text table is loaded once per process
    /// and shared by all instances.
    /// </summary>
    internal class FaultInformation : IFaultInformation
    {
        #region Fields

        private int _faultCode;
        private int _ecuType;
        private int _resourceId;
        private int _faultModeIndicator;
        private int _faultModeIndicator2;
        private string _lamp;
        private int _parameterIdentifier;
        private int _sourceIdentifier;
        private int _suspectParameterName;
        private string _description;

        /// <summary>
        /// Localized message resources for Fault Information fields.
        /// </summary>
        private static XmlDocument _localization;

        #endregion        

        #region Construction/Initialization

        /// <summary>
        /// This constructor is ment to be used by the MetadataProvider only.
        /// Strange behavior will occur otherwise...
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FaultInformation(int faultCode, int ecuType)
        {            
            _faultCode = faultCode;
            _ecuType = ecuType;
        }

        #endregion

        #region Properties

        /// <summary>
        /// First Diagnostic Code for the fault
        /// </summary>
        /// <value>Integer value identifying the fault code</value>        
        public int FaultCode
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _faultCode; }
        }

        /// <summary>
        /// Gets the ecu type
        /// </summary>
        /// <value>The ECU type</value>
        public int ECUType
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _ecuType; }
        }

        /// <summary>
        /// Identifies the generic type of error code. From the J1939 standard.
        /// </summary>
        public int ResourceId
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _resourceId; }
            // Setters are internal, so only code in this assembly fills these fields after
            // construction.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set { _resourceId = value; }
        }

        /// <summary>
        /// FMI Value for the fault
        /// </summary>
        public int FailureModeIndicator
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _faultModeIndicator; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set { _faultModeIndicator = value; }
        }

        /// <summary>
        /// Second FMI value for the fault.  Some ECMs only use one FMI.
        /// </summary>
        public int FailureModeIndicator2
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _faultModeIndicator2; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set { _faultModeIndicator2 = value; }
        }

        /// <summary>
        /// Flashing or solid lamp associated with this fault
        /// </summary>
        public string Lamp
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _lamp; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set { _lamp = value; }
        }

        /// <summary>
        /// Gets/Sets the parameter identifier.  This is the fault code associated with the FMI and Source Identifier.
        /// </summary>
        public int ParameterIdentifier
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _parameterIdentifier; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set { _parameterIdentifier = value; }
        }

        /// <summary>
        /// Gets/Sets the Source Identifier
        /// </summary>
        public int SourceIdentifier
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _sourceIdentifier; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set { _sourceIdentifier = value; }
        }

        /// <summary>
        /// Gets/Sets the Suspect Parameter Name
        /// </summary>
        public int SuspectParameterName
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _suspectParameterName; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set { _suspectParameterName = value; }
        }

        /// <summary>
        /// Gets/Sets the fault description.  Fault Code +  Fault Code description.
        /// </summary>
        public string Description
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _description; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set { _description = value; }
        }

        /// <summary>
        /// Loads the localization resources for datapack xml fields.
        /// </summary>
        /// <returns>True if successful load; False otherwise.</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool LoadDataPackXml()
        {
            // Loaded only once. A failed load leaves the table unset, so later calls try again.
            if (_localization == null)
            {
                XmlDocument xLocalization = new XmlDocument();
                // With no resolver, external DTDs and entities in the file are not fetched.
                xLocalization.XmlResolver = null;
                try
                {
                    // The 32-bit registry view is read first, then the native one. The cast throws
                    // InvalidCastException if the value is not a string.
                    string xInstallPath = (string)(Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Torlalor\\Data Link", "InstallPath", null) ?? Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Torlalor\\Data Link", "InstallPath", null));
                    if (String.IsNullOrEmpty(xInstallPath))
                    {
                        MetadataProvider.Log.LogStatement(new Guid("c36bc3ae-a527-4732-9e48-a754ff454b45"), MessageType.WRN, "Unable to load DataPack Localization file.  Registry call failed.");
                        return false;
                    }

                    // The path is joined by plain concatenation, so the registry value must end
                    // with a path separator.
                    xLocalization.Load(xInstallPath + "Data\\FaultInformation.xml");
                    _localization = xLocalization;
                }
                catch (System.IO.FileNotFoundException xError)
                {
                    MetadataProvider.Log.LogException(new Guid("d40faca2-28fb-4e51-8f92-a32b6bce9e83"), xError);
                    return false;
                }
                catch (Exception xError) when (xError is System.IO.IOException || xError is System.Xml.XmlException
                    || xError is UnauthorizedAccessException || xError is System.Security.SecurityException
                    || xError is InvalidCastException)
                {
                    MetadataProvider.Log.LogException(new Guid("d40faca2-28fb-4e51-8f92-a32b6bce9e83"), xError);
                    return false;
                }
                catch (System.Runtime.InteropServices.COMException xError)
                {
                    MetadataProvider.Log.LogException(new Guid("2b08332e-6e19-42ac-8ba3-e228c53be986"), xError);
                    return false;            
                }
            }

            return true;
        }

        /// <summary>
        /// Returns a localized fault information message for the specified resource id.
        /// </summary>
        /// <param name="ResourceId">integer identifying the resource id of the datapack fault field.</param>
        /// <returns>Localized message stored in the FaultInformation.xml file.</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetDescription(int ResourceId)
        {
            // Null when the table has no entry for this id or was never loaded. The integer id is
            // built into the XPath query as text.
            return _localization?.SelectSingleNode("ResourceStringTable/ResourceString[@ResourceId='" + ResourceId + "']/@Description")?.Value;
        }

        #endregion
    } // class
}
