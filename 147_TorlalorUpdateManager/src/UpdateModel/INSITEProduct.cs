/*
 * Decides which downloaded updates apply to the locally installed product and prepares them for
 * install, reading its install path and language from the registry and its version from an encoded
 * settings file. BuildUpdateList pulls marketing-name entries out into a lookup and folds metadata
 * file updates into up to three sorted group parents. It then filters the remaining updates by
 * type, file state and target version, and passes survivors through FindAndProcessUpdate, which
 * sets destination paths, wraps executable updates and drops children whose files are already in
 * place. Three named system mutexes back Lock, Unlock, Cleanup and the Running check. Each mutex
 * has its own static reference count, and a shared lock object guards them, so every instance in
 * the process shares the same holds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.Localization;
using Torlalor.UpdateManager.Utilities;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>
    /// Class that represents an INSITE ServicePackage
    /// </summary>
    internal sealed class INSITEProduct : Product
    {
        #region Public Member

        #region constructors
        /// <summary>
        /// Leaves m_showHistory at its field default of false, so IsShowHistoryEnabled returns
        /// false.
        /// </summary>
        public INSITEProduct()
        {
        }

        /// <summary>
        /// Stores the flag that IsShowHistoryEnabled returns unchanged; nothing else in this class
        /// reads it.
        /// </summary>
        public INSITEProduct(bool showHistory)
            :
            base()
        {
            m_showHistory = showHistory;
        }
        #endregion //Public Member

        #endregion //public members

        #region Properties
        public override ProductTypes ProductType
        {
            get { return ProductTypes.INSITE; }
        }

        /// <summary>
        /// This is the DisplayName, this can be anything
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return Localization.Strings.INSITEName;
            }

            set
            {
                // the display name is always the localized INSITE name
            }

        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// This method will build the INSITE Specific Updates from the
        /// updates based on Product Type
        /// </summary>
        /// <param name="updates">IEnumerable<Update></param>
        /// <returns>IEnumerable<Update> BuiltUpdates</returns>
        public override IEnumerable<Update> BuildUpdateList(IEnumerable<Update> updates, UpdateLocation updateLocation)
        {
            //Convert the updates to a List so it is easier to manipulate
            List<Update> unbuiltUpdates = new List<Update>(updates);

            // The copy lets the helper calls below remove and append entries without touching the
            // caller's sequence. Order matters: marketing-name entries come out first and become a
            // lookup keyed by name, then metadata file updates are grouped, and only what remains
            // is filtered. An update must pass the type-specific test below to set addIt, and
            // FindAndProcessUpdate can still reject it by returning null.
            Dictionary<string, string> marketingNames = ExtractMarketingNameUpdates(unbuiltUpdates);

            // After this call the metadata FIS, help and manual updates are gone from the list and
            // come back as at most three ParentUpdate groups typed ProductTypes.INSITE. The
            // version read next throws ErrorException when no version entry is found, which aborts
            // the whole build rather than returning a partial list.
            HandleMetadataFileUpdates(unbuiltUpdates);

            //Parse the INSITE Version
            ProductVersion currentVersion = ParseINSITEVersion();

            List<Update> builtUpdates = new List<Update>();
            foreach (Update update in unbuiltUpdates)
            {
                bool addIt = false;

                //INSITE Product Updates, or updates that apply to things other than ServicePack (i.e.FISfile)
                if (ProductTypes.INSITE == update.Product)
                {
                    // Rules updates skip the version checks here; whether one already exists in
                    // the rules folder is decided later in FindAndProcessUpdate.
                    if (update.Type == UpdateType.INSITERulesType)
                    {
                        addIt = true;
                    }
                    else if (update.Type == UpdateType.FileUpdateType)
                    {
                        // Plain file updates are kept only when IsUpdateNotCurrent reports that
                        // the installed copy is missing or differs, or that its version conditions
                        // call for it.
                        if (IsUpdateNotCurrent(update))
                        {
                            addIt = true;
                            FileUpdate file = update as FileUpdate;
                            if (file != null)
                            {
                                // GetINSITEPath yields a file path, so its directory is taken as
                                // the install folder; the destination is that folder plus the
                                // optional relative path plus the primary file name, joined with
                                // backslashes.
                                string installFolder = Path.GetDirectoryName(GetINSITEPath());
                                string destinationFileName;
                                if (!string.IsNullOrEmpty(file.RelativeFilePath))
                                {
                                    destinationFileName = installFolder + Constants.BACKSLASH + file.RelativeFilePath + Constants.BACKSLASH + file.PrimaryFile.FileName;
                                }
                                else
                                {
                                    destinationFileName = installFolder + Constants.BACKSLASH + file.PrimaryFile.FileName;
                                }

                                // Rejects destinations that resolve outside the install folder.
                                // With install folder C:\App and RelativeFilePath ..\Other, the
                                // full path becomes C:\Other\name, which fails the prefix test, so
                                // addIt is reset to false and the update is skipped.
                                if (IsPathInFolder(installFolder, destinationFileName))
                                {
                                    file.DestinationFileName = destinationFileName;
                                }
                                else
                                {
                                    addIt = false;
                                }
                            }
                        }
                    }
                    //Feature Pack & SP Specific updates
                    else if (update.TargetProductUpdateApplies(
                                            update.TargetProductVersion,
                                            currentVersion.Version))
                    {
                        //Feature Packs Applies so no need to verify SubVersion
                        //Service Pack Specific 
                        if(update.Type == UpdateType.InstallScriptFeaturePackUpdate ||
                            update.Type == UpdateType.MsiBasedFeaturePackUpdate)
                        {
                            // Feature pack updates are accepted once the target version applies,
                            // whatever their sub-version.
                            addIt = true;
                        }
                        else if (update.ProductSubVersion.Length == 0 || update.ProductSubVersion == currentVersion.SubVersion)
                        {
                            //Sub Version doesnt exist or Matches
                            addIt = true;
                        }
                        else
                        {
                            // Other updates also need a matching sub-version: with installed
                            // sub-version 2, an update carrying 3 is skipped, while one carrying 2
                            // or an empty sub-version is kept.
                            addIt = false;
                        }
                    }
                    else
                    {
                        addIt = false;
                    }
                }
                else
                {
                    // Updates for other product types never enter the result.
                    addIt = false;
                }

                if (addIt)
                {
                    // The result may be a different object, such as an executable update rewrapped
                    // as an MsiUpdate. It is null when no children or no valid destination remain,
                    // and only non-null results are added.
                    Update foundUpdate = FindAndProcessUpdate(update, updateLocation, marketingNames);

                    if (foundUpdate != null)
                    {
                        builtUpdates.Add(foundUpdate);
                    }
                }
            }

            return builtUpdates;
        }


        /// <summary>
        /// Answers the BuildUpdateList filter question for a single update, but without the
        /// file-update branch, path checks or FindAndProcessUpdate processing. Rules updates apply
        /// when no file of that name exists in UpdateManagerConstants.FIRSTFolder. Other
        /// ProductTypes.INSITE updates use the target-version and sub-version rules below, and
        /// every other product type returns false.
        /// </summary>
        public override bool UpdateApplies(Update update)
        {
            bool updateApplies = false;

            // just looking for INSITE Updates
            if (ProductTypes.INSITE == update.Product)
            {
                if (update.Type == UpdateType.INSITERulesType)
                {
                    // Only the file name part of the primary file is used, so any directory in it
                    // is ignored; the existence check keeps the extension.
                    string fileName = Path.GetFileName(update.PrimaryFile.FileName);
                    string fileToCopy = Path.Combine(UpdateManagerConstants.FIRSTFolder, fileName);
                    if (!System.IO.File.Exists(fileToCopy))
                    {
                        updateApplies = true;
                    }
                }
                else
                {
                    // Reads the installed version fresh from the settings file on each call;
                    // ErrorException propagates if it cannot be read.
                    ProductVersion currentVersion = ParseINSITEVersion();

                    if (update.TargetProductUpdateApplies(
                                    update.TargetProductVersion,
                                    currentVersion.Version))
                    {
                        //Feature Packs Applies so no need to verify SubVersion
                        //Service Pack Specific 
                        if (update.Type == UpdateType.InstallScriptFeaturePackUpdate ||
                            update.Type == UpdateType.MsiBasedFeaturePackUpdate)
                        {
                            updateApplies = true;
                        }
                        else if (update.ProductSubVersion.Length == 0 ||
                                update.ProductSubVersion == currentVersion.SubVersion)
                        {
                            //Sub Version doesnt exist or Matches
                            updateApplies = true;
                        }
                        else
                        {
                            updateApplies = false;
                        }
                    }
                    else
                    {
                        updateApplies = false;
                    }
                }
            }
            //all other line types do not apply
            else
            {
                updateApplies = false;
            }

            return updateApplies;
        }

        /// <summary>
        /// This function checks to see if the update needs to be installed or not by checking for 
        /// md5Sum...return false if they match, true if they dont
        /// </summary>
        /// <param name="update">Update</param>
        /// <returns>bool</returns>
        private bool IsUpdateNotCurrent(Update update)
        {
            // Starts from true (needs installing) and clears it only when the file exists, its
            // length equals the expected size and the first hash the update carries matches.
            // Hashes are tried in the order MD5, SHA1, SHA2, and a file with no hash is treated as
            // not current. The version checks further down then replace this result whenever their
            // fields are set.
            Boolean retVal = true;
            ProductVersion currentVersion = ParseINSITEVersion();
            string file = string.Empty;
            // Builds the same destination path as BuildUpdateList, so the file compared is the one
            // that would be overwritten.
            if (!string.IsNullOrEmpty(update.RelativeFilePath))
            {
                file = Path.GetDirectoryName(GetINSITEPath()) + Constants.BACKSLASH + update.RelativeFilePath + Constants.BACKSLASH + update.PrimaryFile.FileName;
            }
            else
            {
                file = Path.GetDirectoryName(GetINSITEPath()) + Constants.BACKSLASH + update.PrimaryFile.FileName;
            }

            FileInfo fileInfo = new FileInfo(file);

            if (fileInfo.Exists)
            {
                if (fileInfo.Length == update.PrimaryFile.Size)
                {
                    if (update.PrimaryFile.MD5Hash != null)
                    {
                        if (MD5Generator.DefaultInstance.GenerateMD5Hash(file) == update.PrimaryFile.MD5Hash)
                        {
                            retVal = false;
                        }
                    }
                    else if (update.PrimaryFile.SHA1Hash != null)
                    {
                        if (Utilities.SHA1Generator.DefaultInstance.GenerateSHA1Hash(file) == update.PrimaryFile.SHA1Hash)
                        {
                            retVal = false;
                        }
                    }
                    else if (update.PrimaryFile.SHA2Hash != null)
                    {
                        if (Utilities.SHA2Generator.DefaultInstance.GenerateSHA2Hash(file) == update.PrimaryFile.SHA2Hash)
                        {
                            retVal = false;
                        }
                    }
                    else
                    {
                        retVal = true;
                    }
                }
                else
                {
                    retVal = true;
                }
            }
            else
            {
                retVal = true;
            }

            // must check to see if we need to update the file
            // if the file is not found, then we need to add it
            // if the file size differs, then we need to add it
            // if the file MD5 value differs, then we need to add it       

            // now we need to check to see if the target product version applies
            if (!string.IsNullOrEmpty(update.TargetProductVersion))
            {
                // When a target version is given, its outcome replaces the hash result. For
                // example, a file whose MD5 matches first sets retVal to false, but if the target
                // version applies retVal becomes true again; a missing file is reported current
                // when the target does not apply.
                if (update.TargetProductUpdateApplies(update.TargetProductVersion, currentVersion.ToString()))
                {
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
            }

            if (!string.IsNullOrEmpty(update.DependantVersion))
            {
                // A dependant version, when set, overrides both earlier results, judged against
                // the dependant product path.
                if (update.DependantVersionUpdateApplies(update.DependantVersion, update.DependantProductPath))
                {
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// This function checks to see if INSITE or FIRST is running.
        /// </summary>
        /// <returns>bool</returns>
        public override bool Running
        {
            get
            {
                // True means installing should not proceed. Each of two mutexes is taken and at
                // once released, so this only probes. If either named mutex is already held
                // elsewhere, the probe fails and the result is true; if both are free, a running
                // process named Constants.PROCESS_INSITE_FIRST decides. A hold already taken by
                // Lock stays in place, because the probe raises its count and then lowers it.
                bool retVal = false;
                // Serialises with Lock, Unlock and Cleanup, which change the same static mutex
                // fields and counts.
                lock (objectSync)
                {
                    //chk for the instance of the mutex, that will let us know if 
                    //another instance of this module is running
                    bool bIsFirstInstance = IsFirstInstance();
                    //release this instance of the mutex object..and set it back to null
                    ReleaseFirstInstance();

                    //now chk for firstinstance, if there are more than 1 instances returned meaning its 
                    //running, we cannot proceed
                    bool status = IsFirstLock();
                    //release this instance of the mutex object..and set it back to null
                    ReleaseLock();

                    //if both firstinstance and IsRunning returns true then it must
                    //check for the presence of insite or first running or not
                    if (status && bIsFirstInstance)
                    {
                        //now chk for FIRST or INSITE is Running, if so dont proceed
                        if (Process.GetProcessesByName(Constants.PROCESS_INSITE_FIRST).Length <= 0)
                        {
                            // No process with that name exists, so the product is not in use.
                            retVal = false;
                        }
                        else
                        {
                            retVal = true;
                        }
                    }
                    else
                    {
                        retVal = true;
                    }
                }
                return retVal;
            }
        }

        //lock the update manager..so no other instances of updateManager is running
        public override bool Lock()
        {
            // Takes holds in order: the update-manager mutex, the first-instance mutex and, on OS
            // major version 6 or later, the first-lock mutex; on earlier versions that last check
            // counts as passed. Locking succeeds only when all requested holds were obtained, and
            // successful holds stay counted until Unlock or Cleanup releases them.
            bool lockManager = false;
            lock (objectSync)
            {
                bool bIsLockUpdateManager = IsFirstLockUpdateManager();
                bool firstInstance = IsFirstInstance();

                bool bSPLockFlag = true;
                // Now check if Launch Installer is running on vista and above
                if (Environment.OSVersion.Version.Major < 6)
                {
                    bSPLockFlag = true;
                }
                else
                {
                    bSPLockFlag = IsFirstLock();
                }
                if (bSPLockFlag && bIsLockUpdateManager && firstInstance)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(UpdateModelLogMessages.IM_LOCKING_UPDATEMANAGER));
                    lockManager = true;
                }
                else
                {
                    lockManager = false;
                    // On failure the first-lock and first-instance counts are lowered again,
                    // releasing those mutexes if nothing else in the process holds them.
                    ReleaseLock();
                    ReleaseFirstInstance();
                }
            }
            return lockManager;
        }

        public override void Unlock()
        {
            // Lowers each of the three counts by one; a mutex is released and closed only when its
            // count reaches zero, so one Lock followed by one Unlock releases what that Lock took.
            lock (objectSync)
            {
                ReleaseLock();
                ReleaseFirstInstance();
                ReleaseUpdateManagerLock();
            }
        }

        /// <summary>
        /// This method is used to deterime wether the product is installed or not.
        /// </summary>
        /// <returns></returns>
        public override bool IsInstalled()
        {
            // Installed means the registry path value is present and non-empty; registry errors
            // already become an empty path inside GetINSITEPath.
            return !string.IsNullOrEmpty(GetINSITEPath());
        }

        /// <summary>
        /// This method is used to find out if the Show History is enabled ot not.
        /// </summary>
        /// <returns>true if the Show History is enabled, false if disabled.</returns>
        public override bool IsShowHistoryEnabled()
        {
            return m_showHistory;
        }
                
        protected override void Cleanup()
        {
            // Logs first, then releases the same three holds as Unlock under the same lock.
            lock (objectSync)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(UpdateModelLogMessages.IM_CLEANING_UP_MUTEXES));
                ReleaseLock();
                ReleaseFirstInstance();
                ReleaseUpdateManagerLock();
            }
        }

        public override ICollection<string> GetApplicableLanguages()
        {
            // Returns a one-element collection holding the already lowercased language, or the
            // lowercased Constants.NOT_INSTALLED fallback.
            return new string[] { GetInstalledLanguage().ToLower() };
        }

        /// <summary>
        /// This function reads the INSITE version from the registry
        /// </summary>
        /// <returns>ProductVersion InsiteVersion</returns>
        public override string GetInstalledVersion()
        {
            // Only the main version is returned; the sub-version parsed alongside it is discarded.
            // Throws ErrorException when no version entry exists.
            ProductVersion version = ParseINSITEVersion();
            return version.Version;
        }

        /// <summary>
        /// This function returns the installed language within the registry
        /// </summary>
        /// <returns></returns>
        internal static string GetInstalledLanguage()
        {
            // Registry.GetValue returns null when the key is missing, which falls back to
            // Constants.NOT_INSTALLED. When only the value is missing it returns the supplied
            // empty default, so callers can receive an empty string. Security, IO and argument
            // errors also fall back, and the result is lowercased on every path.
            string installedLanguage = Constants.NOT_INSTALLED;
            try
            {
                installedLanguage = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Torlalor\INSITE\Installer\Language", "Lang", string.Empty) as string;
                if (installedLanguage == null)
                {
                    installedLanguage = Constants.NOT_INSTALLED;
                }
            }
            catch (System.Security.SecurityException) { installedLanguage = Constants.NOT_INSTALLED; }
            catch (System.IO.IOException) { installedLanguage = Constants.NOT_INSTALLED; }
            catch (System.ArgumentException) { installedLanguage = Constants.NOT_INSTALLED; }
            return installedLanguage.ToLower();

        }
        #endregion //Public Methods

        #region Private Methods
        /// <summary>
        /// Get the INSITE Path
        /// </summary>
        /// <returns>INSITE Path</returns>
        private string GetINSITEPath()
        {
            // A missing key (null), a missing value (the empty default) and the three caught
            // exception types all end as an empty string, which IsInstalled treats as not
            // installed.
            string path = string.Empty;
            try
            {
                path = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Torlalor\INSITE\CIMContextMenu", "PSExec Path", string.Empty) as string;
                if (path == null)
                {
                    path = string.Empty;
                }
            }
            catch (System.Security.SecurityException)
            {
                path = string.Empty;
            }
            catch (System.IO.IOException)
            {
                path = string.Empty;
            }
            catch (System.ArgumentException)
            {
                path = string.Empty;
            }
            return path;
        }

        /// <summary>
        /// Parse the the sp.xml to get the INSITE Version
        /// </summary>
        /// <param name="prodId">ProductId</param>
        /// <returns>Return the INSITE Version</returns>
        private string ParseINSITEVersion(int prodId)
        {
            // Reads the settings file under the install path and passes its whole text through
            // Cryption.Crypt with the argument 13 before parsing it as XML. It returns the text of
            // the VERSIONINFO element whose first attribute equals prodId, or an empty string when
            // the install path is empty or nothing matches.
            string ver = string.Empty;

            XmlReader reader = null;
            StreamReader sr = null;
            try
            {
                string insitePath = GetINSITEPath();
                if (!string.IsNullOrEmpty(insitePath))
                {
                    sr = System.IO.File.OpenText(insitePath + Constants.INSITE_SETTINGS_FILE_LOCATION);
                    reader = XmlReader.Create(new StringReader(Cryption.Crypt(sr.ReadToEnd(), 13)));

                    if (reader != null)
                    {
                        // The loop does not stop at a match, so if several VERSIONINFO elements
                        // carry the same id, the last one wins.
                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element && Constants.VERSIONINFO == reader.Name)
                            {
                                // Only the first attribute is compared, whatever its name; the id
                                // is formatted with the invariant culture so the comparison does
                                // not depend on locale digits.
                                reader.MoveToFirstAttribute();
                                if (reader.Value == prodId.ToString(System.Globalization.CultureInfo.InvariantCulture))
                                {
                                    // ReadString takes the element's text content. The regular
                                    // expression then uses .NET character class subtraction to
                                    // strip characters in the Unicode other category (control,
                                    // format and similar) while keeping carriage returns and line
                                    // feeds.
                                    ver = reader.ReadString();
                                    //remove extra control chars
                                    ver = Regex.Replace(ver, @"[\p{C}-[\r\n]]+", string.Empty);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including a missing settings file or malformed XML, is logged and
                // rethrown as ErrorException with the original as inner exception.
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(UpdateModelLogMessages.IM_ERR_PARSING_INSITE_VERSION));
                Logger.DefaultInstance.TryLog(this, e);
                throw new ErrorException(ModelErrors.ParsingINSITEVersionError, e);
            }
            finally
            {
                // Closing in finally frees the file handle even when parsing throws.
                if (reader != null)
                {
                    reader.Close();
                }
                if (sr != null)
                {
                    sr.Close();
                }
            }
            return ver;
        }

        private ProductVersion ParseINSITEVersion()
        {
            // Combines three lookups. The version comes from id 103, falling back to id 101 when
            // that is empty, and the sub-version comes from id 102. A settings file with entries
            // 101 and 102 but no 103 yields Version from 101 and SubVersion from 102; one with
            // neither 103 nor 101 throws ErrorException.
            ProductVersion retVal = new ProductVersion();

            //service pack....FL transition....
            retVal.Version = ParseINSITEVersion(103);

            if (string.IsNullOrEmpty(retVal.Version))
            {
                retVal.Version = ParseINSITEVersion(101);
            }

            if (string.IsNullOrEmpty(retVal.Version))
            {
                throw new ErrorException(ModelErrors.ParsingINSITEVersionError);
            }

            retVal.SubVersion = ParseINSITEVersion(102);

            if (string.IsNullOrEmpty(retVal.SubVersion))
            {
                // A missing sub-version becomes Constants.NUM_ZERO, so sub-version comparisons
                // never see an empty installed value.
                retVal.SubVersion = Constants.NUM_ZERO;
            }
            return retVal;
        }

        /// <summary>
        /// This method increments the static global variable _instanceCount
        /// </summary>
        private void IncInstanceCount()
        {
            _instanceCount++;
        }

        /// <summary>
        /// This method checks to ensure that the mutex is a singleton
        /// </summary>
        /// <returns>true if the mutex is a singleton</returns>
        private bool IsFirstInstance()
        {
            // A reference-counted acquire: if this process already holds the mutex, the count is
            // raised and true returned. Otherwise it tries to create the named mutex as owned.
            // When the name already existed, the out flag is false, the thread gets no ownership,
            // and the handle is closed at once so nothing is held.
            bool Result = false;
            if (_firstMutex != null)
            {
                Result = true;
                IncInstanceCount();
            }
            else
            {
                _firstMutex = new Mutex(true, Constants.PROCESS_INSITE_FIRST, out Result);
                if (false == Result)
                {
                    _firstMutex.Close();
                    _firstMutex = null;
                }
                else
                {
                    IncInstanceCount();
                }
            }
            return Result;
        }

        /// <summary>
        /// This method decrements the global static variable _instanceCount
        /// </summary>
        private void DecInstanceCount()
        {
            _instanceCount--;
        }

        /// <summary>
        /// This method releases the _firstMutex
        /// </summary>
        private void ReleaseFirstInstance()
        {
            // Lowers the count first and releases only when it falls to zero or below, then resets
            // it to zero so an extra release cannot unbalance later acquires. For example, Lock
            // raises the count to 1, a Running probe raises it to 2 and back to 1, and Unlock
            // brings it to 0 and closes the mutex.
            DecInstanceCount();
            if (_instanceCount <= 0)
            {
                ClearInstanceCount();
                if (_firstMutex != null)
                {
                    ReleaseAndClose(_firstMutex);
                    _firstMutex = null;
                }
            }
        }

        /// <summary>
        /// Releases a held mutex before closing it: closed while still owned, it would be left
        /// abandoned (and under Mono stay held until the thread ends). Only its owner can release it.
        /// </summary>
        private static void ReleaseAndClose(Mutex mutex)
        {
            // ReleaseMutex throws ApplicationException when the calling thread does not own the
            // mutex; swallowing it lets Close still free the handle.
            try
            {
                mutex.ReleaseMutex();
            }
            catch (ApplicationException)
            {
            }
            mutex.Close();
        }

        private void ClearInstanceCount()
        {
            _instanceCount = 0;
        }

        /// <summary>
        /// This method checks to ensure that the _firstLockMutex is a singleton object
        /// </summary>
        /// <returns>true if the _firstLockMutex is a singleton</returns>
        private bool IsFirstLock()
        {
            // Same reference-counted acquire as IsFirstInstance, for the mutex named
            // Constants.ISMPWRAWARE with its own count.
            bool Result = false;
            if (_firstLockMutex != null)
            {
                Result = true;
                IncFirstLockInstanceCount();
            }
            else
            {
                _firstLockMutex = new Mutex(true, Constants.ISMPWRAWARE, out Result);
                if (false == Result)
                {
                    _firstLockMutex.Close();
                    _firstLockMutex = null;
                }
                else
                {
                    IncFirstLockInstanceCount();
                }
            }

            return Result;
        }

        /// <summary>
        /// This method increments the global static variable _firstLockInstanceCount
        /// </summary>
        private void IncFirstLockInstanceCount()
        {
            _firstLockInstanceCount++;
        }

        /// <summary>
        /// This method decrements the global static variable _firstLockInstanceCount
        /// </summary>
        private void DecFirstLockInstaceCount()
        {
            _firstLockInstanceCount--;
        }

        /// <summary>
        /// This method releases the _firstLockMutex
        /// </summary>
        private void ReleaseLock()
        {
            // Same release rule as ReleaseFirstInstance, applied to the first-lock mutex and its
            // counter.
            DecFirstLockInstaceCount();
            if (_firstLockInstanceCount <= 0)
            {
                ClearFirstLockInstanceCount();
                if (_firstLockMutex != null)
                {
                    ReleaseAndClose(_firstLockMutex);
                    _firstLockMutex = null;
                }
            }
        }

        /// <summary>
        /// This method clears the global static variable _firstLockInstanceCount
        /// </summary>
        private void ClearFirstLockInstanceCount()
        {
            _firstLockInstanceCount = 0;
        }

        /// <summary>
        /// This method determines if the UpdateManager.exe is running
        /// </summary>
        /// <returns>true if the _updateManagerLock is a singleton object</returns>
        private bool IsFirstLockUpdateManager()
        {
            // Same acquire pattern for the mutex named Constants.UPDATEMANAGERRUNNING; false means
            // another holder already created it.
            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(UpdateModelLogMessages.IM_CHECKING_IF_UPDATEMANAGER_IS_ALREADY_RUNNING));
            bool Result = false;
            if (_updateManagerLock != null)
            {
                Result = true;
                IncUpdateManagerLockInstanceCount();
            }
            else
            {
                _updateManagerLock = new Mutex(true, Constants.UPDATEMANAGERRUNNING, out Result);
                if (false == Result)
                {
                    _updateManagerLock.Close();
                    _updateManagerLock = null;
                }
                else
                {
                    IncUpdateManagerLockInstanceCount();
                }
            }

            return Result;
        }

        /// <summary>
        /// This method increments the static global variable _updateManagerLockInstanceCount
        /// </summary>
        private void IncUpdateManagerLockInstanceCount()
        {
            _updateManagerLockInstanceCount++;
        }

        /// <summary>
        /// This method decrements the static global variable _updateManagerLockInstanceCount
        /// </summary>
        private void DecUpdateManagerLockInstanceCount()
        {
            _updateManagerLockInstanceCount--;
        }

        /// <summary>
        /// This method releases the _updateManagerLock
        /// </summary>
        private void ReleaseUpdateManagerLock()
        {
            // Same release rule as the other two, logging before the check and again only when the
            // mutex is actually closed.
            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(UpdateModelLogMessages.IM_CHECKING_IF_UPDATEMANAGER_LOCKED));
            DecUpdateManagerLockInstanceCount();
            if (_updateManagerLockInstanceCount <= 0)
            {
                ClearUpdateManagerLockInstanceCount();
                if (_updateManagerLock != null)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(UpdateModelLogMessages.IM_FEATUREPACK_UNLOCKING_UPDATE_MANAGER));
                    ReleaseAndClose(_updateManagerLock);
                    _updateManagerLock = null;
                }
            }
        }

        /// <summary>
        /// This method clears the static global variable _updateManagerLockInstanceCount
        /// </summary>
        private void ClearUpdateManagerLockInstanceCount()
        {
            _updateManagerLockInstanceCount = 0;
        }

        private string ParseINSITEBrand()
        {
            // Turns the installed language code into a decimal LCID string for MSI arguments. The
            // code ja takes the LCID_JAPANESE constant instead of a culture lookup; other codes
            // use the culture's TextInfo.LCID, formatted with the invariant culture.
            string language = GetInstalledLanguage();
            string lcid = TorlalorConstants.EMPTY_STRING;

            if (language.Equals("ja"))
            {
                lcid = TorlalorConstants.LCID_JAPANESE;
            }
            else
            {
                try
                {
                    lcid = new System.Globalization.CultureInfo(language).TextInfo.LCID.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (ArgumentNullException)
                {
                    lcid = TorlalorConstants.EMPTY_STRING;
                }
            }

            return lcid;
        }

        private Update FindAndProcessUpdate(Update update, UpdateLocation updateLocation, Dictionary<string, string> marketingNameDictionary)
        {
            // Mutates the given update and returns it, a replacement wrapper, or null. Parents are
            // handled recursively: each child is processed, then the children are filtered against
            // files already on disk. Leaves get a destination or installer arguments by type, are
            // rejected when a FIS, help or manual destination falls outside the install path, and
            // take an RTF description from the marketing-name lookup when one matches their file
            // name.
            Update builtUpdate = update;

            // Marked NotStarted before any wrapping below.
            builtUpdate.DownloadResult = DownloadResult.NotStarted;
            if (update is ParentUpdate)
            {
                ParentUpdate parentUpdate = update as ParentUpdate;
                // Iterates over a snapshot because the loop removes and re-appends children, which
                // keeps their order. Children [a, b, c] become [b, c, a'], then [c, a', b'], then
                // [a', b', c']; a child whose result is null is not re-added.
                foreach (Update childUpdate in new List<Update>(parentUpdate.ChildUpdates))
                {
                    Update foundUpdate = FindAndProcessUpdate(childUpdate, updateLocation, marketingNameDictionary);
                    parentUpdate.ChildUpdates.Remove(childUpdate);
                    if (foundUpdate != null)
                    {
                        parentUpdate.ChildUpdates.Add(foundUpdate);
                    }
                }
            }
            else
            {
                switch(builtUpdate.Type)
                {
                    case(UpdateType.FISType):
                        FileUpdate fisFileUpdate = builtUpdate as FileUpdate;
                        if (fisFileUpdate != null)
                        {
                            // FIS files go under the install path in the folder given by the
                            // BACKSLASH_CIM_DATA constant, keeping the primary file name.
                            fisFileUpdate.DestinationFileName = GetINSITEPath() + Constants.BACKSLASH_CIM_DATA_F_O_L_D_E_R_B_A_C_K_S_L_A_S_H + builtUpdate.PrimaryFile.FileName;
                        }
                        break;
                    case(UpdateType.INSITERulesType):
                        FileUpdate rulesFileUpdate = builtUpdate as FileUpdate;
                        if (rulesFileUpdate != null)
                        {
                            FileInfo fileNameInfo = new FileInfo(builtUpdate.PrimaryFile.FileName);
                            // The destination is the rules folder path followed directly by the
                            // primary file name without its extension, with no separator added.
                            // For a primary file rules.xml, FileInfo gives the extension .xml (4
                            // characters), so rules is appended.
                            rulesFileUpdate.DestinationFileName = Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.FIRSTFolder) + builtUpdate.PrimaryFile.FileName.Substring(0, builtUpdate.PrimaryFile.FileName.Length - fileNameInfo.Extension.Length);
                        }
                        break;
                    case(UpdateType.HelpType):
                    case(UpdateType.ManualType):
                        FileUpdate helpFileUpdate = update as FileUpdate;
                        if (helpFileUpdate != null)
                        {
                            bool fileExists = false;
                            // Help and manual files go to the installed-language folder when it
                            // already holds a file of the same name; otherwise they go to the
                            // ENGLISH folder under the same help or manual path.
                            string language = GetInstalledLanguage();

                            string localizedMetadataFilePath = GetINSITEPath();
                            if (builtUpdate.Type == UpdateType.HelpType)
                            {
                                localizedMetadataFilePath += @"\" + UpdateManagerConstants.HelpTypePathName;
                            }
                            else
                            {
                                localizedMetadataFilePath += @"\" + UpdateManagerConstants.ManualTypePathName;
                            }
                            // The language code is appended directly to the type folder name, with
                            // no separator between them.
                            localizedMetadataFilePath += GetInstalledLanguage();
                            if (language != Constants.NOT_INSTALLED && Directory.Exists(localizedMetadataFilePath))
                            {
                                foreach (string file in Directory.GetFiles(localizedMetadataFilePath))
                                {
                                    // Directory.GetFiles returns paths built from the folder
                                    // string passed in, so an exact, case-sensitive comparison
                                    // with folder plus backslash plus file name can match.
                                    if (file.Equals(localizedMetadataFilePath + @"\" + builtUpdate.PrimaryFile.FileName))
                                    {
                                        fileExists = true;
                                        break;
                                    }
                                }
                            }

                            if (fileExists)
                            {
                                helpFileUpdate.DestinationFileName = localizedMetadataFilePath + @"\" + builtUpdate.PrimaryFile.FileName;
                            }
                            else
                            {
                                helpFileUpdate.DestinationFileName = GetINSITEPath();
                                if (builtUpdate.Type == UpdateType.HelpType)
                                {
                                    helpFileUpdate.DestinationFileName += @"\" + UpdateManagerConstants.HelpTypePathName;
                                }
                                else
                                {
                                    helpFileUpdate.DestinationFileName += @"\" + UpdateManagerConstants.ManualTypePathName;
                                }
                                helpFileUpdate.DestinationFileName = helpFileUpdate.DestinationFileName + @"\ENGLISH\" + builtUpdate.PrimaryFile.FileName;
                            }
                        }
                        break;

                    case (UpdateType.InstallScriptFeaturePackUpdate):
                    case (UpdateType.InstallScriptServicePackUpdate):
                    case (UpdateType.InstallScriptUpdate):
                        // Enum.Parse needs the uppercased language to name an
                        // InstallShieldLanguageId member and throws ArgumentException out of this
                        // method when none matches. The member's numeric value becomes the
                        // language argument passed to the command-line processor.
                        int lang = (int)Enum.Parse(typeof(InstallShieldLanguageId), GetInstalledLanguage().ToUpper());
                        string actLanguage = lang.ToString(System.Globalization.CultureInfo.InvariantCulture);
                     
                        InstallScriptUpdate isUpdate = builtUpdate as InstallScriptUpdate;
                        if(isUpdate == null)
                        {
                            // An update that is not already an InstallScriptUpdate is wrapped, and
                            // the wrapper becomes the result; its setup log goes in the download
                            // directory.
                            isUpdate = new InstallScriptUpdate(builtUpdate as ExecutableUpdate);
                            builtUpdate = isUpdate;
                        }
                        isUpdate.SetupLogFilename = UpdateManagerConstants.DownloadDirectory + Constants.IS_UPDATE_LOG_FILE;
                        CommandLineProcesser.Process(isUpdate, actLanguage);  
                        break;
                    
                    case (UpdateType.MsiBasedUpdate):
                        MsiUpdate msiUpdate = new MsiUpdate(builtUpdate as ExecutableUpdate);
                        string installArguments = msiUpdate.InstallArguments;
                        // The brand LCID is placed between the LTCODE_START and CLOSE_QUOTE
                        // constants and prefixed to the existing install arguments before the
                        // command line is processed.
                        installArguments = Constants.LTCODE_START + ParseINSITEBrand() + Constants.CLOSE_QUOTE + installArguments;
                        msiUpdate.InstallArguments = installArguments;
                        builtUpdate = msiUpdate;
                        CommandLineProcesser.Process(msiUpdate);
                        break;
                    case (UpdateType.MsiBasedFeaturePackUpdate):
                    case (UpdateType.MsiBasedServicePackUpdate):
                        // Feature and service pack MSI updates are wrapped the same way but keep
                        // their install arguments unchanged.
                        MsiUpdate msiUpdateFP = new MsiUpdate(builtUpdate as ExecutableUpdate);
                        builtUpdate = msiUpdateFP;
                        CommandLineProcesser.Process(msiUpdateFP);
                        break;
                }

                FileUpdate destinationUpdate = builtUpdate as FileUpdate;
                // For the three metadata types, a destination outside the install path makes the
                // whole update null, which both BuildUpdateList and the parent loop drop.
                if (destinationUpdate != null &&
                    (builtUpdate.Type == UpdateType.FISType ||
                     builtUpdate.Type == UpdateType.HelpType ||
                     builtUpdate.Type == UpdateType.ManualType) &&
                    !IsPathInFolder(GetINSITEPath(), destinationUpdate.DestinationFileName))
                {
                    return null;
                }

                if (update is MetadataFileUpdate && marketingNameDictionary.ContainsKey(builtUpdate.PrimaryFile.FileName.ToLower()))
                {
                    // A RichTextBox converts the plain marketing text into RTF through its Rtf
                    // property. The lookup key is the lowercased primary file name, so a marketing
                    // entry matches only if its name is stored in lowercase.
                    using (System.Windows.Forms.RichTextBox rtf = new System.Windows.Forms.RichTextBox())
                    {
                        rtf.Text = marketingNameDictionary[builtUpdate.PrimaryFile.FileName.ToLower()];
                        update.Description = rtf.Rtf;
                    }
                }
            }

            if (update is ParentUpdate)
            {
                ParentUpdate parentUpdate = update as ParentUpdate;
                List<Update> childUpdatesCopy = new List<Update>(parentUpdate.ChildUpdates);
                // Parents are stamped with the product id constant before their children are
                // filtered.
                parentUpdate.ProductId = UpdateManagerConstants.INSITEProductID;

                foreach (Update childUpdate in childUpdatesCopy)
                {
                    bool keepUpdate = true;
                    MetadataFileUpdate metaChildUpdate = childUpdate as MetadataFileUpdate;
                    FileUpdate fileChildUpdate = childUpdate as FileUpdate;

                    // Only FIS, help and manual children are filtered; other children stay. Such a
                    // child is removed when its destination file does not exist, or when the file
                    // on disk already matches it.
                    if(childUpdate.Type == UpdateType.FISType ||
                        childUpdate.Type == UpdateType.HelpType ||
                        childUpdate.Type == UpdateType.ManualType)
                    {
                        FileInfo destinationFile = new FileInfo(fileChildUpdate.DestinationFileName);
                        if (destinationFile.Exists)
                        {
                            if (metaChildUpdate == null)
                            {
                                // For non-metadata children, length and then the first available
                                // hash decide, in the same MD5, SHA1, SHA2 order as
                                // IsUpdateNotCurrent; a same-size file with no hash keeps the
                                // child.
                                if (destinationFile.Length == childUpdate.PrimaryFile.Size)
                                {
                                    if (childUpdate.PrimaryFile.MD5Hash != null)
                                    {
                                        if (MD5Generator.DefaultInstance.GenerateMD5Hash(destinationFile.FullName) == childUpdate.PrimaryFile.MD5Hash)
                                        {
                                            keepUpdate = false;
                                        }
                                    }
                                    else if (childUpdate.PrimaryFile.SHA1Hash != null)
                                    {
                                        if (Utilities.SHA1Generator.DefaultInstance.GenerateSHA1Hash(destinationFile.FullName) == childUpdate.PrimaryFile.SHA1Hash)
                                        {
                                            keepUpdate = false;
                                        }
                                    }
                                    else if (childUpdate.PrimaryFile.SHA2Hash != null)
                                    {
                                        if (Utilities.SHA2Generator.DefaultInstance.GenerateSHA2Hash(destinationFile.FullName) == childUpdate.PrimaryFile.SHA2Hash)
                                        {
                                            keepUpdate = false;
                                        }
                                    }
                                    else
                                    {
                                        keepUpdate = true;
                                    }
                                }
                                else
                                {
                                    keepUpdate = true;
                                }
                            }
                            else if (destinationFile.CreationTime >= metaChildUpdate.CreatedDate)
                            {
                                // Metadata children compare timestamps instead of hashes: a file
                                // created at or after the update's CreatedDate counts as current,
                                // so the child is dropped.
                                keepUpdate = false;
                            }
                            else
                            {
                                keepUpdate = true;
                            }
                        }
                        else
                        {
                            keepUpdate = false;
                        }
                    }

                    if(!keepUpdate)
                    {
                        parentUpdate.ChildUpdates.Remove(childUpdate);
                    }
                }

                // A parent left with no children returns null, so an empty group never reaches the
                // list.
                if (parentUpdate.ChildUpdates.Count == 0)
                {
                    return null;
                }
            }

            //remove view rules if they exist already
            else if (update.Type == UpdateType.INSITERulesType)
            {
                // A rules update is dropped when the rules folder already holds a file named like
                // the primary file minus its extension, which for rules.xml is rules. FileInfo
                // here only supplies the extension, so the file need not exist.
                string fileName = Path.GetFileName(update.PrimaryFile.FileName);
                FileInfo file = new FileInfo(fileName);
                if (System.IO.File.Exists(Path.Combine(UpdateManagerConstants.FIRSTFolder, fileName.Substring(0, fileName.Length - file.Extension.Length))))
                {
                    builtUpdate = null;
                }
                return builtUpdate;
            }
            return builtUpdate;
        }

        private static bool IsPathInFolder(string folder, string path)
        {
            // Normalises both paths with Path.GetFullPath, resolving .. segments, and appends one
            // separator to the folder before a case-insensitive prefix test. The separator keeps
            // siblings out: with folder C:\App, C:\AppData\x.dll fails because it does not start
            // with C:\App\, while C:\App\sub\x.dll passes. Relative inputs resolve against the
            // current directory.
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        private static Dictionary<string, string> ExtractMarketingNameUpdates(List<Update> unbuiltUpdates)
        {
            // Moves every MarketingNamesType update out of the list into a dictionary from update
            // name to description. Dictionary.Add throws ArgumentException when two entries share
            // a name, which aborts BuildUpdateList.
            Dictionary<string, string> mNames = new Dictionary<string, string>();

            // Runs over a copy because the list is changed inside the loop.
            foreach (Update update in new List<Update>(unbuiltUpdates))
            {
                if (UpdateType.MarketingNamesType == update.Type)
                {
                    mNames.Add(update.Name, update.Description);
                    unbuiltUpdates.Remove(update);
                }
            }

            return mNames;
        }

        private static void HandleMetadataFileUpdates(List<Update> unbuiltUpdates)
        {
            //Here we need to take INSITEFiles and seperate them into FIS and Manual Types
            ParentUpdate fisFilesUpdate = new ParentUpdate();
            // Three empty group parents, for FIS, help and manual metadata files, each get a
            // localized name, an RTF description built from that name, and ProductTypes.INSITE,
            // which lets them pass the product check in BuildUpdateList.
            ParentUpdate manualFilesUpdate = new ParentUpdate();
            ParentUpdate helpFilesUpdate = new ParentUpdate();

            // One RichTextBox serves all three conversions and is disposed afterwards.
            using (System.Windows.Forms.RichTextBox rtf = new System.Windows.Forms.RichTextBox())
            {
                fisFilesUpdate.Name = Strings.INSITEFISFilesTitle;
                rtf.Text = fisFilesUpdate.Name;
                fisFilesUpdate.Description = rtf.Rtf;
                fisFilesUpdate.Product = ProductTypes.INSITE;

                helpFilesUpdate.Name = Strings.INSITEHelpFilesTitle;
                rtf.Text = helpFilesUpdate.Name;
                helpFilesUpdate.Description = rtf.Rtf;
                helpFilesUpdate.Product = ProductTypes.INSITE;

                manualFilesUpdate.Name = Strings.INSITEManualFilesTitle;
                rtf.Text = manualFilesUpdate.Name;
                manualFilesUpdate.Description = rtf.Rtf;
                manualFilesUpdate.Product = ProductTypes.INSITE;

                foreach (Update update in new List<Update>(unbuiltUpdates))
                {
                    if (update is MetadataFileUpdate)
                    {
                        switch (update.Type)
                        {
                            case (UpdateType.FISType):
                                fisFilesUpdate.ChildUpdates.Add(update);
                                break;
                            case (UpdateType.HelpType):
                                helpFilesUpdate.ChildUpdates.Add(update);
                                break;
                            case (UpdateType.ManualType):
                                manualFilesUpdate.ChildUpdates.Add(update);
                                break;
                        }
                        // Every MetadataFileUpdate leaves the list, so one whose type is none of
                        // the three lands in no group and drops out.
                        unbuiltUpdates.Remove(update);
                    }
                }
            }

            // Children are ordered by name with string.Compare, which is culture-sensitive, and
            // each parent becomes a GroupType update.
            fisFilesUpdate.ChildUpdates.Sort(delegate(Update update1, Update update2) { return string.Compare(update1.Name, update2.Name); });
            fisFilesUpdate.Type = UpdateType.GroupType;
            helpFilesUpdate.ChildUpdates.Sort(delegate(Update update1, Update update2) { return string.Compare(update1.Name, update2.Name); });
            helpFilesUpdate.Type = UpdateType.GroupType;
            manualFilesUpdate.ChildUpdates.Sort(delegate(Update update1, Update update2) { return string.Compare(update1.Name, update2.Name); });
            manualFilesUpdate.Type = UpdateType.GroupType;

            // Empty groups are not appended, so the list gains zero to three parents at its end.
            if (fisFilesUpdate.ChildUpdates.Count != 0)
            {
                unbuiltUpdates.Add(fisFilesUpdate);
            }

            if (helpFilesUpdate.ChildUpdates.Count != 0)
            {
                unbuiltUpdates.Add(helpFilesUpdate);
            }

            if (manualFilesUpdate.ChildUpdates.Count != 0)
            {
                unbuiltUpdates.Add(manualFilesUpdate);
            }
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Set only by the constructor and read only by IsShowHistoryEnabled.
        /// </summary>
        private bool m_showHistory = false; //dont show
        /// <summary>
        /// Static, so one set of handles is shared by every instance; null means this process holds
        /// no handle for that name.
        /// </summary>
        private static Mutex _firstMutex;
        private static Mutex _firstLockMutex;
        private static Mutex _updateManagerLock;
        /// <summary>
        /// Outstanding acquires per mutex; a release closes the mutex once its count drops to zero
        /// or below and resets it to zero.
        /// </summary>
        private static int _instanceCount = 0;
        private static int _firstLockInstanceCount = 0;
        private static int _updateManagerLockInstanceCount = 0;
        /// <summary>
        /// Guards the mutex fields and counts in Running, Lock, Unlock and Cleanup; the acquire and
        /// release helpers take no lock themselves, so they rely on being called under it.
        /// </summary>
        private static object objectSync = new object();

        #endregion //private variables
    }
}
