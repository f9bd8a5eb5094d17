using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Reflection;
using System.Web.Script.Serialization;
using Torlalor.UpdateManager.UpdateModel.UpdatesDataContract;

namespace Torlalor.UpdateManager
{
    /// <summary>
    /// Class to Write Json data with help of JSON Serializer and Deserializer methods.
    /// </summary>
    public class JSONWriter :IDisposable
    {
        #region Private Constructors/Variables
        #region Private instance variables

        private RegionInfo m_RegionInfo = null;

        private System.Globalization.CultureInfo m_culture = null;    

        private string jSonFileName = string.Empty;

        private string splJSonFileName = string.Empty;

        private System.Web.Script.Serialization.JavaScriptSerializer m_JavaScriptSerializer = null;

        private ManagementScope m_ManagemntScope = null;

        private ObjectQuery m_ObjectQuery = null;

        private ManagementObjectSearcher m_ManagementObjectSearcher = null;
        private ManagementObjectCollection m_ManagementObjectCollection = null;

        string UMNType1 = null;

        string UMNType2 = null;

        string UMNType3 = null;

        private StreamWriter m_StreamWriter = null;

        private bool m_disposed;

        
        #endregion
        public JSONWriter()
        {
            this.m_culture = null;
            this.m_RegionInfo = null;
            this.m_ManagemntScope = null;
            this.m_ObjectQuery = null;
            this.m_ManagementObjectSearcher = null;
            this.m_ManagementObjectCollection = null;
            this.jSonFileName = string.Empty;
            this.m_JavaScriptSerializer = null;
        }
        #endregion
        /// <summary>
        /// Check JSON file valid or not
        /// </summary>
        /// <returns></returns>
        public bool Checkjsonvalidornot()
        {
            bool jSonResult = false;
            // Returns false when no *.json file exists in the download directory.
            if (this.CheckFileExists())
            {
                try
                {
                    string jSonString = File.ReadAllText(this.jSonFileName);
                    JavaScriptSerializer javascriptSerializer = new JavaScriptSerializer();
                    // Deserialization here serves only as a format check. The result is discarded,
                    // and any exception means the file is reported as invalid.
                    var jSonData = javascriptSerializer.Deserialize<JSonData>(jSonString);

                    // This closes only a writer left open by an earlier WriteInfo call. The file
                    // read above does not use it.
                    if (this.m_StreamWriter != null)
                    {
                        this.m_StreamWriter.Close();
                    }

                    jSonResult = true;
                }
                catch (Exception)
                {
                    jSonResult = false;
                }
            }
            return jSonResult;

        }
        /// <summary>
        /// Check the Json data and write in the Json file.
        /// </summary>
        /// <param name="updateName">Name of the Update</param>
        /// <param name="productName">Product name of the Update</param>
        /// <param name="productVersion">Product version of the Update</param>
        /// <param name="downloadStatus">Download status of the Update either downloaded or not downloaded.</param>
        /// <param name="installationStatus">Installation status of the Order with the tempinstallation</param>
        /// <param name="installationType">Type of installation tempinstall or permanentInstall</param>
        /// <param name="updateDate">Date of the Update</param>
        /// <param name="source">Source from where Installation has been scheduled.</param>
        public void WriteInfo(string updateName, string productName, string productVersion, byte downloadStatus, byte installationStatus, string installationType, string updateDate, string source)
        {
            UpdateInfo updateInfo = null;
            try
            {
                updateInfo = new UpdateInfo();
                if (updateInfo != null)
                {
                    // Each string argument is trimmed, so a null argument throws
                    // NullReferenceException. That exception is caught by the outer handler and
                    // logged.
                    updateInfo.UpdateName = updateName.Trim();
                    updateInfo.ProductName = productName.Trim();
                    updateInfo.ProductVersion = productVersion.Trim();
                    updateInfo.DownloadStatus = downloadStatus;
                    updateInfo.InstallationStatus = installationStatus; 
                    updateInfo.InstallationType = installationType.Trim();
                    updateInfo.UpdateDate = updateDate.Trim();
                    updateInfo.Source = source.Trim();
                    JSonData jSonParent = new JSonData();
                    bool splFileLoaded = false;
                    try
                    {
                        if (CheckSplJSONFileExists())
                        {
                            string jSonString = File.ReadAllText(this.splJSonFileName);
                            JavaScriptSerializer javascriptSerializer = new JavaScriptSerializer();

                            jSonParent = javascriptSerializer.Deserialize<JSonData>(jSonString);

                            // The special file is deleted only after its entries have been
                            // written to the main log below.
                            splFileLoaded = true;
                        }
                    }
                    catch (Exception)
                    {
                        // A special file that cannot be parsed is deleted so it is not retried on
                        // every call. jSonParent then remains an empty JSonData, and nothing is
                        // merged.
                        if (File.Exists(this.splJSonFileName))
                        {
                            File.Delete(this.splJSonFileName);
                        }
                    }
                    if (!this.CheckFileExists())
                    {
                        // CheckUMNTypeInfo also fills UMNType1–3 from the configuration as a side
                        // effect. If UMNType2 came out empty, the file gets a ".txt" suffix,
                        // giving a name such as "ABC_20240101_120000.json.txt". CheckFileExists
                        // does not match that name, so the next call creates a new log rather than
                        // appending to it.
                        if (CheckUMNTypeInfo())
                        {
                            this.m_StreamWriter = new StreamWriter(Path.Combine(UpdateManagerConstants.DownloadDirectory, this.GetJSONName()));
                        }
                        else
                        {
                            this.m_StreamWriter = new StreamWriter(Path.Combine(UpdateManagerConstants.DownloadDirectory, this.GetJSONName() + ".txt"));
                        }
                        JSonData jSonData = new JSonData();
                        jSonData.ComputerName = this.GetComputerName();
                        
                        // Null fields from the configuration are stored as "" so the serialized
                        // JSON always carries the three UMN keys as strings.
                        if (string.IsNullOrEmpty(UMNType1))
                        {
                            UMNType1 = "";
                        }
                        jSonData.UMNType1 = UMNType1;
                        if (string.IsNullOrEmpty(UMNType2))
                        {
                            UMNType2 = "";
                        }
                        jSonData.UMNType2 = UMNType2;
                        if (string.IsNullOrEmpty(UMNType3))
                        {
                            UMNType3 = "";
                        }
                        jSonData.UMNType3 = UMNType3;
                        jSonData.UUID = this.GetProductID();
                        jSonData.DomainName = this.GetDomainName();
                        jSonData.Country = this.GetCountry();
                        jSonData.OperatingSystem = this.GetOperatingSystem();
                        jSonData.OSType = (Environment.Is64BitOperatingSystem == true) ? "x64" : "x86";
                        jSonData.OSVersion = this.GetOsVersion();
                        // Entries merged from the special file go ahead of the current update. The
                        // new entry is always the last element of JSonUpdateInfo.
                        if (jSonParent.JSonUpdateInfo.Count != 0)
                        {
                            foreach (UpdateInfo subUpdateInfo in jSonParent.JSonUpdateInfo)
                            {
                                jSonData.JSonUpdateInfo.Add(subUpdateInfo);
                            }
                        }
                        jSonData.JSonUpdateInfo.Add(updateInfo);
                        this.m_JavaScriptSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                        string fileContent = this.m_JavaScriptSerializer.Serialize(jSonData);
                        
                        this.m_StreamWriter.Write(fileContent);

                        if (this.m_StreamWriter != null)
                        {
                            this.m_StreamWriter.Close();
                        }
                    }
                    else
                    {
                        // The existing log is read into memory. The new file gets a fresh
                        // timestamped name from GetJSONName. The old log is deleted only after
                        // the new file has been written and closed.
                        string jSonString = File.ReadAllText(this.jSonFileName);

                        JavaScriptSerializer javascriptSerializer = new JavaScriptSerializer();
                        // If the stored file's top-level value does not match JSonData,
                        // Deserialize throws. The old file is then left in place, and
                        // the outer catch only logs the error.
                        var jSonData = javascriptSerializer.Deserialize<JSonData>(jSonString);
                        
                       
                        // The notification values are refreshed from the configuration only when
                        // the stored log has no UMNType2. Once a log holds a non-empty UMNType2,
                        // later configuration changes are never written into it.
                        if (jSonData.UMNType2 == "" || string.IsNullOrEmpty(jSonData.UMNType2))
                        {
                            if (CheckUMNTypeInfo())
                            {
                                if (string.IsNullOrEmpty(UMNType1))
                                {
                                    UMNType1 = "";
                                }
                                jSonData.UMNType1 = UMNType1;
                                if (string.IsNullOrEmpty(UMNType2))
                                {
                                    UMNType2 = "";
                                }
                                jSonData.UMNType2 = UMNType2;
                                if (string.IsNullOrEmpty(UMNType3))
                                {
                                    UMNType3 = "";
                                }
                                jSonData.UMNType3 = UMNType3;
                            }  
                        }
                        if (jSonParent.JSonUpdateInfo.Count != 0)
                        {
                            foreach (UpdateInfo subUpdateInfo in jSonParent.JSonUpdateInfo)
                            {
                               jSonData.JSonUpdateInfo.Add(subUpdateInfo);
                            }
                        }
                        jSonData.JSonUpdateInfo.Add(updateInfo);

                        JavaScriptSerializer js = new JavaScriptSerializer();                        
                        
                        string fileContent = js.Serialize(jSonData);
                        string newJSonFileName = Path.Combine(UpdateManagerConstants.DownloadDirectory, this.GetJSONName());
                        this.m_StreamWriter = new StreamWriter(newJSonFileName);
                        this.m_StreamWriter.Write(fileContent);
                        if (this.m_StreamWriter != null)
                        {
                            this.m_StreamWriter.Close();
                        }
                        if (!string.Equals(newJSonFileName, this.jSonFileName, StringComparison.OrdinalIgnoreCase) && File.Exists(this.jSonFileName))
                        {
                            File.Delete(this.jSonFileName);
                        }
                    }
                    if (splFileLoaded && File.Exists(this.splJSonFileName))
                    {
                        File.Delete(this.splJSonFileName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure while building or writing the log ends here. The caller never
                // receives an exception from WriteInfo.
                Utilities.Logger.DefaultInstance.TryLog(null, Utilities.LogMessages.GetLogMessage(LoggingConstants.JSONWRITER_ERROR) + ex.Message);
            }
        }

        /// <summary>
        /// Check UMN Type Info 
        /// </summary>
        /// <returns></returns>
        private bool CheckUMNTypeInfo()
        {
            bool returnVal = false;
            try
            {
                if (File.Exists(Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.Update_Manager_Config)))
                {
                    using (XmlReader reader = XmlReader.Create(Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.Update_Manager_Config)))
                    {
                        while (reader.Read())
                        {
                            // Every matching element overwrites the previous value, so the last
                            // occurrence in the file wins. Elements that are absent leave the
                            // fields as they were on this instance, which may be values from an
                            // earlier call.
                            if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == XMLConstants.UMN_TYPE))
                            {
                            string memberValue = reader.ReadElementContentAsString().Trim();

                                UMNType1 = memberValue;
                            }
                            else if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == XMLConstants.UMN_REASON))
                            {
                                string memberValue = reader.ReadElementContentAsString().Trim();

                                UMNType2 = memberValue;
                            }
                            else if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == XMLConstants.UMN_MESSAGE))
                            {
                                string memberValue = reader.ReadElementContentAsString().Trim();

                                UMNType3 = memberValue;
                            }
                        }
                    }
                    // Only UMNType2 decides the result. UMNType1 and UMNType3 may be empty while
                    // this still returns true.
                    if (string.IsNullOrEmpty(UMNType2))
                    {
                        returnVal = false;
                    }
                    else
                    {
                        returnVal = true;
                    }
                }
                return returnVal;
            }
            catch(Exception)
            {
                // An unreadable or malformed configuration file yields false. Any UMN fields read
                // before the failure are kept.
                return returnVal;
            }
        }

        /// <summary>
        /// Generate JSON fiile name by appending current datetime.
        /// </summary>
        /// <returns>return the file name.</returns>
        private string GetJSONName()
        {
            // The file name takes the form <UUID upper-cased>_<yyyyMMdd_HHmmss>.json, for example
            // "ABC_20240101_120000.json". If GetProductID fails, it returns an empty string, and
            // the name starts with "_".
            return this.GetProductID().ToUpper() + "_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture) + ".json";
        }

        /// <summary>
        /// Check for the JSON file existance in case it exist it will return true its been called by the repair update eligibility case
        /// where even we want to repair fail case we won't insert new log entry instead we will modify product id entries.
        /// </summary>
        /// <returns>boolean value which return true if file exists otherwise false.</returns>
        private bool CheckFileExists()
        {
            Regex fileRegEx = new Regex("^.*\\.json$");
            bool returnVal = false;

            if (fileRegEx != null)
            {
                // Only the first *.json file that Directory.GetFiles returns becomes jSonFileName,
                // and that order is not guaranteed. If several logs exist, which one gets appended
                // to is not fixed. The special file found by CheckSplJSONFileExists also matches
                // this pattern; it stays on disk until its entries are written, so it is skipped.
                string[] fileNames = Directory.GetFiles(UpdateManagerConstants.DownloadDirectory).Where(p => fileRegEx.IsMatch(Path.GetFileName(p)) && p != this.splJSonFileName).ToArray();

                if ((fileNames != null) && (fileNames.Length > 0))
                {
                    this.jSonFileName = fileNames[0];
                    returnVal = true;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Check SplJSON  file existance in case it exist it will return true its been called by the repair update eligibility case
        /// where even we want to repair fail case we won't insert new log entry instead we will modify product id entries.
        /// </summary>
        /// <returns>boolean value which return true if file exists otherwise false.</returns>
        private bool CheckSplJSONFileExists()
        {
            // The "\\S" in this pattern is the regex class for any non-whitespace character, not a
            // literal backslash. So any file name ending in one such character followed by
            // "pl.json" matches.
            Regex fileRegEx = new Regex("^.*\\Spl.json$");
            bool returnVal = false;

            if (fileRegEx != null)
            {
                string[] fileNames = Directory.GetFiles(UpdateManagerConstants.DownloadDirectory).Where(p => fileRegEx.IsMatch(Path.GetFileName(p))).ToArray();

                if ((fileNames != null) && (fileNames.Length > 0))
                {
                    this.splJSonFileName = fileNames[0];
                    returnVal = true;
                }
            }
            return returnVal;
        }
      
        /// <summary>
        /// Get Country Name 
        /// </summary>
        /// <returns>string value which indicate the country name</returns>
        private String GetCountry()
        {
            string countryValue = String.Empty;
            try
            {
                this.m_culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                // The first RegionInfo is immediately replaced by one built from the culture name.
                // A neutral culture such as "en" makes the RegionInfo constructor throw
                // ArgumentException, which results in an empty country.
                this.m_RegionInfo = new RegionInfo(m_culture.LCID);
                // EnglishName is the region's English name, whatever the current UI language is.
                this.m_RegionInfo = new RegionInfo(m_culture.Name);
                countryValue = this.m_RegionInfo.EnglishName;
                return countryValue;
            }
            catch (ArgumentException)
            {
                return countryValue;
            }
        }

        /// <summary>
        /// Get Product ID
        /// </summary>
        /// <returns>string value get Product ID.</returns>
        private String GetProductID()
        {
            string productID = String.Empty;
            try
            {
                // Each call builds a new scope and searcher and overwrites the fields. The
                // searcher and collection from an earlier query are disposed first.
                this.m_ManagemntScope = new ManagementScope(String.Format(CultureInfo.InvariantCulture, "\\\\{0}\\ROOT\\CIMV2", "localhost"), null);

                if (this.m_ManagemntScope != null)
                {
                    this.m_ManagemntScope.Connect();

                    this.m_ObjectQuery = new ObjectQuery("SELECT * FROM Win32_ComputerSystemProduct");
                    this.ReleaseManagementObjects();
                    this.m_ManagementObjectSearcher = new ManagementObjectSearcher(this.m_ManagemntScope, this.m_ObjectQuery);
                    this.m_ManagementObjectCollection = this.m_ManagementObjectSearcher.Get();

                    // If several rows come back, the last one's UUID wins. A missing UUID property
                    // throws on ToString, and the catch then returns whatever was set before.
                    foreach (ManagementObject queryObj in this.m_ManagementObjectCollection)
                    {
                        if (queryObj != null)
                        {
                            productID = queryObj["UUID"].ToString();
                        }
                    }//End foreach
                }

            }
            catch (Exception)
            {
            }
            return productID;
        }

        /// <summary>
        /// Dispose the searcher and result collection from an earlier query.
        /// </summary>
        private void ReleaseManagementObjects()
        {
            if (this.m_ManagementObjectCollection != null)
            {
                this.m_ManagementObjectCollection.Dispose();
                this.m_ManagementObjectCollection = null;
            }
            if (this.m_ManagementObjectSearcher != null)
            {
                this.m_ManagementObjectSearcher.Dispose();
                this.m_ManagementObjectSearcher = null;
            }
        }

        /// <summary>
        /// Get Computer / Local / Windows machine names.
        /// </summary>
        /// <returns>string the return Computername.</returns>
        private String GetComputerName()
        {
            string computerName = String.Empty;
            try
            {
                computerName = Environment.MachineName;
                return computerName;
            }
            catch (InvalidOperationException)
            {
                return computerName;
            }
            catch (Exception)
            {
                return computerName;
            }
        }

        /// <summary>
        /// Get Domain name 
        /// </summary>
        /// <returns>string the return domainName.</returns>
        private String GetDomainName()
        {
            string domainName = String.Empty;
            try
            {
                domainName = Environment.UserDomainName;
                // Any domain other than "WORKGROUP" is blanked. The field therefore holds either
                // "WORKGROUP" or "".
                if (domainName != "WORKGROUP")
                {
                    domainName = "";                  
                }
                return domainName;
            }
            catch (InvalidOperationException)
            {
                return domainName;
            }
            catch (PlatformNotSupportedException)
            {
                return domainName;
            }
            catch (Exception)
            {
                return domainName;
            }
        }

        /// <summary>
        /// Get OperatingSystem name.
        /// </summary>
        /// <returns>string the return operating system name 32/64 bit.</returns>
        private String GetOperatingSystem()
        {
            string operatingSystem = String.Empty;
            try
            {
                this.m_ManagemntScope = new ManagementScope(String.Format(CultureInfo.InvariantCulture, "\\\\{0}\\ROOT\\CIMV2", "localhost"), null);

                if (this.m_ManagemntScope != null)
                {
                    this.m_ManagemntScope.Connect();

                    this.m_ObjectQuery = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                    this.ReleaseManagementObjects();
                    this.m_ManagementObjectSearcher = new ManagementObjectSearcher(this.m_ManagemntScope, this.m_ObjectQuery);
                    this.m_ManagementObjectCollection = this.m_ManagementObjectSearcher.Get();

                    foreach (ManagementObject queryObj in this.m_ManagementObjectCollection)
                    {
                        if (queryObj != null)
                        {
                            // OSArchitecture is a localized WMI string, unlike OSType, which is
                            // always "x64" or "x86".
                            operatingSystem = queryObj["OSArchitecture"].ToString();
                        }
                    }//End foreach
                }
                return operatingSystem;
            }
            catch (Exception)
            {
                return operatingSystem;
            }
        }

        /// <summary>
        /// Get Operating System Version.
        /// </summary>
        /// <returns>string the return operating system version</returns>
        private String GetOsVersion()
        {
            string operatingSystemVer = String.Empty;
            try
            {
                using (System.Management.ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Version FROM Win32_OperatingSystem WHERE Primary = True"))
                using (ManagementObjectCollection collection = searcher.Get())
                {
                    // FirstOrDefault returns null when no primary OS row exists. The resulting
                    // NullReferenceException is caught, and an empty version is returned.
                    operatingSystemVer = collection.Cast<ManagementObject>().FirstOrDefault().Properties["Version"].Value.ToString();
                }
                return operatingSystemVer;
            }
            catch (Exception)
            {
                return operatingSystemVer;
            }
        }

        /// <summary>
         /// Check whether the assembly is loaded from the changed path.
         /// </summary>
         /// <param name="assemblyName">Name of assembly to be loaded</param>
         /// <returns>boolean return value true if the assembly loaded from changed path.</returns>        
       
        private bool IsAssemblyChanged(string assemblyName)
        {
            bool returnVal = false;
            foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Assemblies loaded from memory have an empty Location, so they never match.
                string loadedAssembly = loaded.Location.ToLower().ToString();
                string loadedAssemblyName = System.IO.Path.GetFileName(assemblyName);

                if (loadedAssembly.Contains(loadedAssemblyName.ToLower()))
                {
                    // Matching is by substring of the lower-cased assembly location. Any loaded
                    // assembly whose path contains the file name and either the settings folder or
                    // the full given path counts as changed.
                    if (loadedAssembly.Contains(UpdateManagerConstants.SettingsFolder.ToLower())||(loadedAssembly.Contains(assemblyName.ToLower())))
                    {
                        returnVal = true;
                        break;
                    }
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Protected Dispose method to dispose the resources.
        /// </summary>
        /// <param name="disposing">Property which indicated whether we proceed with disposal or not.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.m_disposed)
            {
                // The finalizer passes false and touches no managed objects. The writer and
                // searcher are released only through Dispose().
                if (disposing)
                {
                    if (this.m_ManagementObjectCollection != null)
                    {
                        this.m_ManagementObjectCollection.Dispose();
                    }
                    if (this.m_ManagementObjectSearcher != null)
                    {
                        this.m_ManagementObjectSearcher.Dispose();
                    }
                    if (this.m_StreamWriter != null)
                    {
                        this.m_StreamWriter.Dispose();
                    }
                }
                this.m_disposed = true;
            }
        }

        /// <summary>
        /// Public Dispose method to release the object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~JSONWriter()
        {
            this.Dispose(false);
        }
   }    
    /// <summary>
    /// Create Property
    /// </summary>
    public class JSonData
    {
        /// <summary>
        /// Product id
        /// </summary>
        private string m_UUID;

        /// <summary>
        /// computer Name
        /// </summary>
        private string m_ComputerName;

        /// <summary>
        /// UMNType1
        /// </summary>
        private string m_UMNType1;

        private string m_UMNType2;

        private string m_UMNType3;

        /// <summary>
        /// Domain name
        /// </summary>
        private string m_DomainName;

        /// <summary>
        /// Country
        /// </summary>
        private string m_Country;

        /// <summary>
        /// Operating system name
        /// </summary>
        private string m_OperatingSystem;

        /// <summary>
        /// OS Type may be 32/64 bit
        /// </summary>
        private string m_OSType;

        /// <summary>
        /// OS Version name.
        /// </summary>
        private string m_OSVersion;

        /// <summary>
        /// Update information list
        /// </summary>
        private List<UpdateInfo> m_JSonUpdateInfo;

        /// <summary>
        /// Product id
        /// </summary>
        public string UUID
        {
            get { return m_UUID; }
            set { m_UUID = value; }
        }

        /// <summary>
        /// Computer Name
        /// </summary>
        public string ComputerName
        {
            get { return m_ComputerName; }
            set { m_ComputerName = value; }
        }

        /// <summary>
        /// UMNType1
        /// </summary>
        public string UMNType1
        {
            get { return m_UMNType1; }
            set { m_UMNType1 = value; }
        }

        public string UMNType2
        {
            get { return m_UMNType2; }
            set { m_UMNType2 = value; }
        }
        public string UMNType3
        {
            get { return m_UMNType3; }
            set { m_UMNType3 = value; }
        }

        /// <summary>
        /// Domain Name.
        /// </summary>
        public string DomainName
        {
            get { return m_DomainName; }
            set { m_DomainName = value; }
        }

        /// <summary>
        /// Country
        /// </summary>
        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; }
        }

        /// <summary>
        /// OperatingSystem
        /// </summary>
        public string OperatingSystem
        {
            get { return m_OperatingSystem; }
            set { m_OperatingSystem = value; }
        }

        /// <summary>
        /// OSType
        /// </summary>
        public string OSType
        {
            get { return m_OSType; }
            set { m_OSType = value; }
        }

        /// <summary>
        /// OSVersion
        /// </summary>
        public string OSVersion
        {
            get { return m_OSVersion; }
            set { m_OSVersion = value; }
        }

        /// <summary>
        /// UpdateInformation
        /// </summary>
        public List<UpdateInfo> JSonUpdateInfo
        {
            get { return this.m_JSonUpdateInfo; }
            set { this.m_JSonUpdateInfo = value; }
        }

        /// <summary>
        /// Constructir for JSON data
        /// </summary>
       public JSonData()
        {
            // The list always starts non-null, so callers may Add to it without a check.
            // Deserialization can still replace it with null if the JSON holds "JSonUpdateInfo":
            // null.
            JSonUpdateInfo = new List<UpdateInfo>();
        }
    }
}
