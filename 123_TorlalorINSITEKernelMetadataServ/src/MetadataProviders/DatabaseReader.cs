using System;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders
{
    /// <summary>
    /// Connects and reads from the metadata database
    /// </summary>
    internal class DatabaseReader : DisposableObject
    {
        #region Private fields
        /// <summary>
        /// Openconnection object connects DatabaseReader to the database which contains all data information 
        /// </summary>
        private OdbcConnection connection;
        #endregion
        #region Public fields

        /// <summary>
        /// Gets DLL Path Key
        /// </summary>
        public static string DLLPathKey = Environment.Is64BitOperatingSystem ? @"SOFTWARE\WOW6432Node\Torlalor_Inc\INLINE_7\SOFTWARE\SEE" : @"SOFTWARE\Torlalor_Inc\INLINE_7\SOFTWARE\SEE";

        /// <summary>
        /// Registry Base Path
        /// </summary>
        public static string RegistryBasePath = Environment.Is64BitOperatingSystem ? @"HKLM\Software\WOW6432Node" : @"HKLM\Software";
        

        /// <summary>
        /// The driver string required for database connectivity.
        /// </summary>
        public const string DriverString = "DRIVER={Devart ODBC Driver for SQLite};";

        /// <summary>
        /// SEE DLL Name.
        /// </summary>
        public static string SEEDLLName = "SEENGINE.DLL";


        /// <summary>
        /// The back slash string required for database connectivity.
        /// </summary>
        private static readonly string backSlash = @"\\";

        /// <summary>
        /// The semi colan string required for database connectivity.
        /// </summary>
        private static readonly string semicolon = @";";


        #endregion

        #region Public Constructors and methods
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseReader"/> class.
        /// </summary>
        /// <param name="databasePath">The database path.</param>
        public DatabaseReader(string databasePath)
        {
            // The SQLite database is opened through the ODBC driver; the plain database needs no
            // SEE key. Without a database the connection stays null and every query gives null.
            if (System.IO.File.Exists(databasePath))
            {
                this.connection = new OdbcConnection(DriverString + "Database=" + databasePath + semicolon);
                this.connection.Open();
            }
        }

        /// <summary>
        /// Execute query using query string
        /// </summary>
        /// <param name="query">sql query</param>
        /// <returns>OdbcDataReader object that has data read</returns>
        public OdbcDataReader ExecuteQuery(string query)
        {
            if (this.connection == null)
            {
                return null;
            }
            OdbcCommand command = new OdbcCommand(query, this.connection);
            OdbcDataReader reader = command.ExecuteReader();
            return reader;
        }

        /// <summary>
        /// Get Data in dataset.
        /// </summary>
        /// <param name="query">query string</param>
        /// <returns> dataset filled with query results</returns>
        public DataSet GetData(string query)
        {
            if (this.connection == null)
            {
                return null;
            }

            OdbcCommand command = new OdbcCommand(query, this.connection);
            DataSet dataSet = new DataSet();
            OdbcDataAdapter adapter = new OdbcDataAdapter();

            adapter.SelectCommand = command;
            adapter.Fill(dataSet);

            return dataSet;
        }

        /// <summary>
        /// Get Data in dataset, the query's ? placeholders bound to the values in order.
        /// </summary>
        /// <param name="query">query string</param>
        /// <param name="values">the values of the placeholders</param>
        /// <returns> dataset filled with query results</returns>
        public DataSet GetData(string query, params object[] values)
        {
            if (this.connection == null)
            {
                return null;
            }

            OdbcCommand command = new OdbcCommand(query, this.connection);
            foreach (object value in values)
            {
                command.Parameters.AddWithValue("?", value);
            }
            DataSet dataSet = new DataSet();
            OdbcDataAdapter adapter = new OdbcDataAdapter(command);
            adapter.Fill(dataSet);

            return dataSet;
        }

        /// <summary>
        /// Close database connection
        /// </summary>
        public void Close()
        {
            if (this.connection != null)
            {
                this.connection.Close();
            }
        }

        /// <summary>
        /// CleanUp resources
        /// </summary>
        protected override void CleanUp()
        {
            this.Close();
        }

        #endregion
    }
}
