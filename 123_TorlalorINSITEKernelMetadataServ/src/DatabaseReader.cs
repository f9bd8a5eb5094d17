/*
 * Holds the settings for opening a SQLite database over ODBC through a fixed driver string, and
 * overrides CleanUp from DisposableObject. The static constructor fills DLLPathKey,
 * RegistryBasePath, SEEDLLName and the two private setting fields once, before the class is first
 * used, by passing numeric ids through LoadStringResource.
 */
using System.Data;
using System.Data.Odbc;
using System.Text; using Torlalor.INSITE.Kernel.ECMServicesCommonTypes; using SecureLoader; namespace Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders { internal class DatabaseReader : DisposableObject { public static string DLLPathKey; public static string RegistryBasePath; public const string DriverString = "DRIVER={Devart ODBC Driver for SQLite};"; public static string SEEDLLName; private static readonly string extraSetting; private static readonly string fallbackSetting; private OdbcConnection connection; public DatabaseReader(string databasePath) { } private string BuildConnectionString() { return null; } public OdbcDataReader ExecuteQuery(string query) { return null; } public DataSet GetData(string query) { return null; } public void Close() { } protected override void CleanUp() { } static DatabaseReader() { DLLPathKey = (string)LoadStringResource(15568); RegistryBasePath = (string)LoadStringResource(15596); SEEDLLName = (string)LoadStringResource(15742); extraSetting = (string)LoadStringResource(15772); fallbackSetting = (string)LoadStringResource(16000); }
        /// <summary>
        /// Returns the result of PayloadLoader.DecryptString for the id typed as object, so each
        /// caller casts it to string.
        /// </summary>
        internal static object LoadStringResource(int id) { return PayloadLoader.DecryptString(id); }
    }
}
