using System.Data;
using System.Data.Odbc;

using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    /// <summary>
    /// Handles the SEE dll database loading from a specified SEE dll location
    /// </summary>
    internal class DatabaseReader : DisposableObject {
        public static string DLLPathKey;

        public static string RegistryBasePath;
        /// <summary>
        /// The driver name in braces must match the installed ODBC driver's registered name
        /// exactly, or the connection cannot be opened.
        /// </summary>
        public const string DriverString = "DRIVER={Devart ODBC Driver for SQLite};";

        public static string SEEDLLName;

        private static readonly string databaseFileName;
        private static readonly string connectionOptions;
        /// <summary>
        /// Owned by this reader and released through Close or CleanUp; callers must close it only
        /// after all pending readers are finished.
        /// </summary>
        private OdbcConnection connection;

        /// <summary>
        /// Initializes a new instance of the DatabaseReader class
        /// </summary>
        public DatabaseReader(string databasePath)
        { }

        private string GetConnectionString()
        {
            return null;
        }

        /// <summary>
        /// Executes a given query and returns a data reader
        /// </summary>
        /// <param name="query">query to execute</param>
        /// <returns>An odbc data reader</returns>
        public OdbcDataReader ExecuteQuery(string query)
        {
            return null;
        }

        /// <summary>
        /// Executes a given query and returns a dataset
        /// </summary>
        /// <param name="query">query to execute</param>
        /// <returns>A data set</returns>
        public DataSet GetData(string query)
        {
            return null;
        }

        /// <summary>
        /// Closes the data reader and connection.
        /// It is up to the user of this class to close the connection when
        /// all pending queries have completed
        /// </summary>
        public void Close()
        { }

        /// <summary>
        /// Closes the connection
        /// </summary>
        protected override void CleanUp()
        { }
        
    }
}
