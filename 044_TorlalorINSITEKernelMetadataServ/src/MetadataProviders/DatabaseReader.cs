namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    using System;
    using System.Data;
    using System.Data.Odbc;
    using System.IO;

    using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
    using Torlalor.INSITE.MessageLogger;
    using Microsoft.Win32;

    /// <summary>
    /// Wrapper around an <cref name="ODBC.NET"/>  OdbcConnection.
    /// </summary>
    internal class DatabaseReader : DisposableObject
    {
        /// <summary>DLL Path Key</summary>
        public static string DLLPathKey = @"ICL_DLLPATH";

        /// <summary>Registry Base Path</summary>
        public static string RegistryBasePath = @"SOFTWARE\Torlalor Inc\INSITE";

        /// <summary>Driver string for the connection</summary>
        public const string DriverString = "DRIVER={Devart ODBC Driver for SQLite};";

        /// <summary>SEE DLL Name</summary>
        public static string SEEDLLName = @"DeviceSEE.dll";

        /// <summary>SEE DLL Path key</summary>
        private static readonly string SEEDLLKey = @"SEE_DLLPATH";

        /// <summary>Registry InstallFolder key</summary>
        private static readonly string InstallFolderKey = @"InstallFolder";

        /// <summary>
        /// The connection to the database.
        /// </summary>
        private OdbcConnection dbConnection;

        /// <summary>
        /// Creates a new instance of a DatabaseReader.
        /// </summary>
        /// <param name="databasePath">The path to the database file to open a connection to.</param>
        /// <exception cref="Exception">Thrown for various exceptions encountered during initialization.</exception>
        public DatabaseReader(string databasePath)
        {
            // With only the driver named here, the database location comes solely from the Data
            // Source added below (also given as Database, the key the SQLite ODBC driver reads),
            // unless the SEE DLL is found.
            string connectionString = DriverString;
            string seeDllPath = Environment.GetEnvironmentVariable(SEEDLLKey);
            string seeDllDirectory = string.Empty;
            if (seeDllPath != null)
            {
                // Keeps everything up to and including the last backslash, e.g.
                // "C:\a\DeviceSEE.dll" becomes "C:\a\". With no backslash, LastIndexOf gives -1
                // and the result is an empty string.
                seeDllDirectory = seeDllPath.Remove(seeDllPath.LastIndexOf(@"\") + 1);
            }
            else
            {
                seeDllDirectory = this.GetInsitePath();
            }

            // The directory is joined to the file name without a separator, so it must end in a
            // backslash or be empty.
            if (File.Exists(seeDllDirectory + SEEDLLName))
            {
                connectionString = DriverString + @"Database=" + seeDllDirectory + @"SQLite;WAL=false;LockingMode=NORMAL;SynchronousMode=Normal;TempToMemory=true;DropTempTablesOnClose=true;UseDatabaseMemory=true;";
            }

            this.dbConnection = new OdbcConnection(connectionString + "User=SEE;Password=<DATABASE_PASSWORD>;Max Pool Size=3112960;Min Pool Size=653312;Query timeout=60 secs;Data Source=" + databasePath + ";Database=" + databasePath + ";");
            // A newly constructed OdbcConnection starts Closed, so Open always runs here. Open
            // throws on failure, and the exception leaves the constructor.
            if (ConnectionState.Open != this.dbConnection.State)
            {
                this.dbConnection.Open();
            }
            // Re-enable WAL after connection is open
            if (File.Exists(seeDllDirectory + SEEDLLName))
            {
                try
                {
                    using (OdbcCommand cmd = new OdbcCommand(@"PRAGMA journal_mode=WAL;", this.dbConnection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                catch
                {
                    this.dbConnection.Dispose();
                    throw;
                }
            }
        }

        /// <summary>
        /// Executes the provided query.
        /// </summary>
        /// <param name="query">The query to execute.</param>
        /// <param name="parameters">The values of the query's "?" markers, in their order.</param>
        /// <returns>The <cref name="OdbcDataReader"/> resulting from executing the provided query.</returns>
        public OdbcDataReader ExecuteQuery(string query, params object[] parameters)
        {
            // Logs the full query text before it runs.
            Logger.Log(MessageType.L4, query);
            try
            {
                OdbcCommand readParametersCommand = new OdbcCommand(query, this.dbConnection);
                foreach (object parameter in parameters)
                {
                    readParametersCommand.Parameters.AddWithValue(string.Empty, parameter ?? DBNull.Value);
                }

                // The caller owns the reader and must close it. The reader uses dbConnection, so
                // it must not outlive this object.
                OdbcDataReader reader = readParametersCommand.ExecuteReader(CommandBehavior.Default);
                return reader;
            }
            catch (Exception e)
            {
                Logger.Log(MessageType.Error, new Exception(@"Error executing query: " + query, e).ToString());
                // Failures are logged and reported as null, so callers must check for null.
                return null;
            }
        }

        /// <summary>
        /// Executes the provided query.
        /// </summary>
        /// <param name="query">The query to execute.</param>
        /// <returns>The <cref name="DataSet" /> resulting from executing the provided query.</returns>
        public DataSet GetData(string query)
        {
            Logger.Log(MessageType.L4, query);
            DataSet dataSet = new DataSet();
            try
            {
                using (OdbcCommand readParametersCommand = new OdbcCommand(query, this.dbConnection))
                using (OdbcDataAdapter oda = new OdbcDataAdapter(readParametersCommand))
                {
                    // The connection is already open, so Fill leaves it open afterwards.
                    oda.Fill(dataSet);
                }
            }
            catch (Exception e)
            {
                Logger.Log(MessageType.Error, new Exception(@"Error reading parameters: " + query, e).ToString());
                // Returns null on failure rather than an empty DataSet.
                return null;
            }

            return dataSet;
        }

        /// <summary>
        /// Closes the connection by disposing this object.
        /// </summary>
        public void Close()
        {
            // Close and Dispose do the same thing.
            this.Dispose();
        }

        /// <summary>
        /// Cleans up this object.
        /// </summary>
        protected override void CleanUp()
        {
            if (null != this.dbConnection)
            {
                // Closes only if the connection is not already closed. Nulling the field
                // afterwards makes a second cleanup a no-op.
                if (ConnectionState.Closed != this.dbConnection.State)
                {
                    this.dbConnection.Close();
                }

                this.dbConnection.Dispose();
                this.dbConnection = null;
            }
        }

        /// <summary>
        /// Helper method that gets the folder holding the SEE DLL from the registry.
        /// </summary>
        /// <returns>String object containing the folder path, or an empty string.</returns>
        private string GetInsitePath()
        {
            RegistryKey regKey;
            RegistryKey baseKey;

            // Chooses the registry view from the OS bitness, so a 32-bit process on a 64-bit OS
            // still reads the 64-bit hive.
            if (Environment.Is64BitOperatingSystem)
            {
                baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                regKey = baseKey.OpenSubKey(RegistryBasePath);
            }
            else
            {
                baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                regKey = baseKey.OpenSubKey(RegistryBasePath);
            }

            baseKey.Close();

            // OpenSubKey returns null when the key is absent. In that case the caller gets an
            // empty string and the SEE DLL is treated as not found.
            if (regKey == null)
            {
                return string.Empty;
            }

            object installFolder = regKey.GetValue(InstallFolderKey);
            RegistryValueKind rk1 = installFolder == null ? RegistryValueKind.String : regKey.GetValueKind(InstallFolderKey);
            regKey.Close();
            // Only a string value is used. Any other value kind yields an empty string.
            if (rk1 == RegistryValueKind.String)
            {
                string dllPath = installFolder == null ? string.Empty : installFolder.ToString();
                // An empty InstallFolder triggers three probes in order: the working directory,
                // its "device" subfolder, then "runtime3\device" under its parent.
                if (string.IsNullOrEmpty(dllPath))
                {
                    string seeDllDirectory = Directory.GetCurrentDirectory();
                    if (File.Exists(seeDllDirectory + @"\" + SEEDLLName))
                    {
                        return seeDllDirectory + @"\";
                    }

                    if (File.Exists(seeDllDirectory + @"\device\" + SEEDLLName))
                    {
                        return seeDllDirectory + @"\device\";
                    }

                    // Trims the last folder while keeping the trailing backslash, e.g. "C:\x\bin"
                    // becomes "C:\x\".
                    seeDllDirectory = seeDllDirectory.Remove(seeDllDirectory.LastIndexOf(@"\") + 1);

                    if (File.Exists(seeDllDirectory + @"runtime3\device\" + SEEDLLName))
                    {
                        return seeDllDirectory + @"runtime3\device\";
                    }
                }

                // Also reached when all three probes fail, in which case the empty value is
                // returned.
                return dllPath;
            }

            return string.Empty;
        }
    }
}
