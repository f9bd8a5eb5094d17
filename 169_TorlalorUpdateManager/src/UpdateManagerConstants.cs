using System;
using System.IO;

namespace Torlalor.UpdateManager
{
    /// <summary>
    /// Names, folders, arguments and keys that the Update Manager programs share.
    /// </summary>
    public static class UpdateManagerConstants
    {
        /// <summary>The shared folder for settings, logs and history (C:\ProgramData\Torlalor\UpdateManager on Windows).</summary>
        public static readonly string SettingsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torlalor", "UpdateManager");

        /// <summary>Where updates are downloaded to; ends with a separator so file names can be appended.</summary>
        public static readonly string DownloadDirectory = Path.Combine(SettingsFolder, "Downloads") + Path.DirectorySeparatorChar;

        /// <summary>The folder the Update Manager programs run from.</summary>
        public static readonly string ApplicationBase = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');

        /// <summary>Where the INSITE FIRST rules files are kept.</summary>
        public static readonly string FIRSTFolder = Path.Combine(SettingsFolder, "FIRST") + Path.DirectorySeparatorChar;

        public const string ServiceName = "TorlalorUpdateManagerService";
        public const string UpdateManagerFileName = "UpdateManager.exe";
        public const string PushAppFilename = "PushApp.exe";
        public const string UpdateManagerMutexString = "Global\\TorlalorUpdateManagerMutex";
        public const string PushMutexName = "Global\\TorlalorUpdateManagerPushAppMutex";

        public const string PushAppArguments = "/push";
        public const string SilentCheckArguments = "/silent";
        public const string CheckNowPrevious = "/checknowprevious";
        public const string OpenToSettings = "/settings";
        public const string SelfUpdateSuccess = "/selfupdatesuccess";
        public const string SelfUpdateFailure = "/selfupdatefailure";
        public const string UMRestartForTLSArguments = "/restartfortls";

        public const string TorlalorUpdateManagerTitle = "Torlalor Update Manager";
        public const string NoActiveUserMessage = "No user is logged on to the console session.";
        public const string ProductNameKey = "ProductName";
        public const string All = "All";

        public const string InstallationHistoryFile = "InstallationHistory.csv";
        public const string UpdatesDefinitionLocation = "UpdatesDefinitionLocation.txt";
        public const string Update_Manager_Config = "Update_Manager_config.xml";
        public const string Update_Manager_SettingsFile = "Update_Manager_settings.xml";
        public const string Update_Manager_SupportFile = "Update_Manager_support.xml";

        public const string NoFileVersion = "No File Version";
        public const string NAFileVersion = "NA";

        public const string DefCodeStatusAsActive = "Active";
        public const string DefCodeStatusAsExpired = "Expired";
        public const string COUNTRY_CHINA = "CHINA";

        /// <summary>The XOR seed of <see cref="Utilities.Cryption"/> for stored definition addresses.</summary>
        public const int SeedValue = 15;

        /// <summary>Milliseconds to wait between file and process checks.</summary>
        public const int TimeStamp = 1000;
        /// <summary>Milliseconds to wait between connection attempts after a resume from standby.</summary>
        public const int TimeDelay = 5000;
        public const int MaximamAttempts = 6;
        public const int WINDOWS_ERROR_CODE_1008 = 1008;

        /// <summary>The push frequency used until the definitions name one.</summary>
        public static readonly TimeSpan UndefinedPushFrequency = TimeSpan.FromHours(24);

        public const string INSITEProductID = "{6B7F5A0C-6F31-4C3A-9E1B-6C0F8F4D1A01}";
        public const string UpdateManagerProductID = "{6B7F5A0C-6F31-4C3A-9E1B-6C0F8F4D1A02}";
        public const string JoinTool = "{6B7F5A0C-6F31-4C3A-9E1B-6C0F8F4D1A03}";
        public const string ModifyMachine = "{6B7F5A0C-6F31-4C3A-9E1B-6C0F8F4D1A04}";
        public const string NewMachine = "{6B7F5A0C-6F31-4C3A-9E1B-6C0F8F4D1A05}";
        public const string IN_ServiceAdapterTool = "{6B7F5A0C-6F31-4C3A-9E1B-6C0F8F4D1A06}";

        public const string INSITE_ExeName = "INSITE.exe";
        public const string INSITE_RulesFileGenericName = "FIRSTRules";
        public const string INSITE_RulesFileName = "FIRSTRules_9";
        public const string INSITE_ChineseRulesFileName = "FIRSTRules_9_CN";
        public const string INSITE_RulesFile_9 = "FIRSTRules_9";
        public const string HelpTypePathName = "Help";
        public const string ManualTypePathName = "Manuals";

        // Tool names as the push application reports them.
        public const string Cible = "Cible";
        public const string DigiTest3 = "DigiTest3";
        public const string DigiTestII = "DigiTestII";
        public const string INSITE = "INSITE";
        public const string INSITEU = "INSITE U";
        public const string INSITES = "INSITE S";
        public const string INSITEU6 = "INSITEU6";
        public const string INSITES6 = "INSITES6";
        public const string LSAT = "LSAT";
        public const string Manuals = "Manuals";
        public const string PLDS = "PLDS";
        public const string TechConnect = "TechConnect";
        public const string Guidanz = "Guidanz";
        public const string Guidanz_Data_Pack = "Guidanz Data Pack";
        public const int Guidanz_Trial_Period = 30;
        public const int Guidanz_Trial_Run_Count = 10;

        // Certificate subjects that signed installers may carry.
        public const string TorlalorCommonName = "cn=torlalor";
        public const string MicrosoftCommonName = "cn=microsoft";
        public const string MCRCommonName = "cn=mcr";
        public const string IDSCCommonName = "cn=idsc";

        /// <summary>Licence keys of the Xceed components, stored XOR-encoded; empty where none is held.</summary>
        public const string XceedGridLicenseKey = "";
        public const string XceedZipLicenseKey = "";

        /// <summary>
        /// The RSA public key that update-definition files are signed with. This build carries its own
        /// key; the keys of earlier years are the same key, so files signed with it verify on every try.
        /// </summary>
        public const string PublicKeyXml = "<RSAKeyValue><Modulus>0mjb2MxV3igX/qRVB7m2/TI/wrzCtCUVGK5FnBIuJUOnjWV28Mwtl7hSl+LOc44vb6nEyGdNpf9tydu1tRwJKlJvN49TmJ42ZM/ETAuBn4LznGqby4xLFsMg7thphhCdvCt3fKSYGD9QAYoWBlvNUF4ShbrJxKfms6hJ70+IY+pjSe7fzcqDIgU/EjkWKRFPTqPzK9DRtTIXdr9+HMfd4ulo1q61iD4JcNFGghsNQdqMl2rqE/b4eD5zYqHm+las7GfPlc3otNYvqfLjHaxbFYg0TggM40zEusznw4ArZguvdFdNatyyPxBStqNrXhw8kPEcrS4xATDLtKEr7eGbIw==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        public const string PublicKeyXml2013 = PublicKeyXml;
        public const string PublicKeyXml2014 = PublicKeyXml;
        public const string PublicKeyXml2015 = PublicKeyXml;
        public const string PublicKeyXml2016 = PublicKeyXml;
        public const string PublicKeyXml2018 = PublicKeyXml;
        public const string PublicKeyXml2020 = PublicKeyXml;
        public const string PublicKeyXml2022 = PublicKeyXml;
        public const string PublicKeyXml2023 = PublicKeyXml;
        public const string PublicKeyXml2024 = PublicKeyXml;
    }
}
