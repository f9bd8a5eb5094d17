using System.IO;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>
    /// Names and texts of the update model: the element and attribute names of the update and
    /// marketing-name files, the parser errors, and the INSITE file, mutex and process names.
    /// </summary>
    internal static class Constants
    {
        // Errors of the XML parsers.
        public const string NullXmlError = "xmlFileContents";
        public const string XmlParserNoParserClassesError = "No XML parser was found in the assembly.";
        public const string XmlParserUnrecognizedFormatError = "No XML parser recognizes the format of the update file.";

        /// <summary>The element of an XML signature (http://www.w3.org/2000/09/xmldsig#).</summary>
        public const string XmlSignatureTag = "Signature";

        // The update (metadata) file: <Updates UpdateCount="n"><Update Type=".." Size=".." .../></Updates>.
        public const string UpdateXmlInitNodeName = "Updates";
        public const string UpdateXmlAttributeUpdateCount = "UpdateCount";
        public const string UpdateXmlBaseNodeName = "Update";
        public const string UpdateXmlAttributeType = "Type";
        public const string UpdateXmlAttributeSize = "Size";
        public const string UpdateXmlAttributeMd5Hash = "MD5Hash";
        public const string UpdateXmlAttributeSha1Hash = "SHA1Hash";
        public const string UpdateXmlAttributeSha2Hash = "SHA2Hash";
        public const string UpdateXmlAttributeName = "Name";
        public const string UpdateXmlAttributePrimaryFilePath = "PrimaryFilePath";
        public const string UpdateXmlAttributeYear = "Year";
        public const string UpdateXmlAttributeMonth = "Month";
        public const string UpdateXmlAttributeDay = "Day";

        // The marketing names file: <MarketingNames><MarketingName Name="..">folder</MarketingName></MarketingNames>.
        public const string ConfigurationInitNodeName = "Configuration";
        public const string MKTXmlInitNodeName = "MarketingNames";
        public const string MKTXmlBaseNodeName = "MarketingName";
        public const string MKTNameKey = "Name";

        // INSITE installation. The path pieces use the platform's directory separator (a backslash
        // on Windows).
        public static readonly string BACKSLASH = Path.DirectorySeparatorChar.ToString();
        public static readonly string BACKSLASH_CIM_DATA_F_O_L_D_E_R_B_A_C_K_S_L_A_S_H = BACKSLASH + "CIMData" + BACKSLASH;
        /// <summary>The INSITE settings file (sp.xml) below the INSITE folder; it holds the version.</summary>
        public static readonly string INSITE_SETTINGS_FILE_LOCATION = BACKSLASH + "sp.xml";
        /// <summary>The element of sp.xml whose first attribute names the product id and whose text is its version.</summary>
        public const string VERSIONINFO = "VersionInfo";
        public const string NOT_INSTALLED = "Not Installed";
        public const string NUM_ZERO = "0";
        /// <summary>The name of the INSITE process, also the name of the mutex its first instance holds.</summary>
        public const string PROCESS_INSITE_FIRST = "INSITE";
        /// <summary>The mutex an InstallShield installation holds while it runs.</summary>
        public const string ISMPWRAWARE = "ISMPWRAWARE";
        public const string UPDATEMANAGERRUNNING = "UpdateManagerRunning";
        /// <summary>The setup log of InstallShield updates, in the download directory.</summary>
        public const string IS_UPDATE_LOG_FILE = "Setup.log";
        /// <summary>LTCODE_START + language id + CLOSE_QUOTE gives the MSI property LTCODE="1033".</summary>
        public const string LTCODE_START = "LTCODE=\"";
        public const string CLOSE_QUOTE = "\" ";
    }
}
