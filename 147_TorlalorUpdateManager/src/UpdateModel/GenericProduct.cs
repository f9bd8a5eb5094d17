/*
 * Describes one installable product to the update manager: it finds the installed executable
 * through a special folder or machine registry keys, reads its file version, decides for each
 * offered update whether it applies, and guards the product with named mutexes. BuildUpdateList
 * calls UpdateApplies for each update, and UpdateApplies goes through GetInstalledVersion,
 * IsInstalled and GetInstalledPathname, so every decision reads the registry and file system
 * again. GetInstalledPathname can also set isInstallForAllUsers, which BuildUpdateList then copies
 * onto MSI updates. Lock, Unlock and the running probe share the sync object, the productMutexes
 * list and the isHoldingLock flag, and a held lock makes the probe report the product as not
 * running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torlalor.UpdateManager.Utilities;
using Microsoft.Win32;
using System.Security.Principal;
using Torlalor.UpdateManager.Errors;
using System.Threading;
using System.Diagnostics;
using Torlalor.UpdateManager.UpdateLib.Unmanaged;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>
    /// Product which encapsulates the function of a generic product
    /// i.e it provides a mechanism to apply a generic update on a generic product
    /// </summary>
    [Serializable]
    internal sealed class GenericProduct : Product
    {
        #region Class Members
        /// <summary>
        /// Guards isHoldingLock and productMutexes for Lock, Unlock and CheckIfMutexExists; the
        /// copy constructor hands the same object to the copy, so copies lock against each other.
        /// </summary>
        private object sync;
        /// <summary>
        /// True only between a Lock that created every named mutex and the next Unlock.
        /// </summary>
        private bool isHoldingLock;
        /// <summary>
        /// Mutexes opened by Lock or by the running probe; CloseMutex closes them but leaves them
        /// in the list, so Lock, Unlock and the probe clear it themselves.
        /// </summary>
        private List<Mutex> productMutexes;
        /// <summary>
        /// Starts true and is set by GetInstalledPathname when a registry extension lookup finds
        /// the product: true for the machine-wide key, false for the key built with the current
        /// user's security identifier.
        /// </summary>
        private bool isInstallForAllUsers;
        /// <summary>
        /// Registry key paths below HKEY_LOCAL_MACHINE, tried in order by GetInstalledPathname.
        /// </summary>
        private List<string> productPath;
        /// <summary>
        /// Joined to a special folder under EnvironmentVariableCheck, and placed between the
        /// install directory and the file name for file updates that carry no relative path of
        /// their own.
        /// </summary>
        private string productRelativePath;
        /// <summary>
        /// Used as the registry value name whose data is the install location.
        /// </summary>
        private string exeName;
        /// <summary>
        /// File name appended to the registry install location and returned by getExecutableName.
        /// </summary>
        private string displayName;
        /// <summary>
        /// Names of the named mutexes whose existence marks the product as running.
        /// </summary>
        private List<string> progRunProcessIdentifiers;
        /// <summary>
        /// Chooses how GetInstalledPathname looks for the product; with CheckType.None no lookup
        /// runs at all, the path stays null and the product counts as not installed.
        /// </summary>
        private CheckType productVersionDetection;
        /// <summary>
        /// Sub-key suffixes tried when a registry path has no value named exeName.
        /// </summary>
        private List<string> regextension;
        /// <summary>
        /// Special folder used as the root under EnvironmentVariableCheck.
        /// </summary>
        private SpecialFolders envVariable;
        private bool showHistory;
        /// <summary>
        /// Backing field of the DisplayName property, separate from the displayName field.
        /// </summary>
        private string productDisplayName;
        #endregion

        #region Constructor


        /// <summary>
        /// Default Constructor for Product Class
        /// </summary>
        public GenericProduct()
        {
            // Each instance gets its own lock object and an empty mutex list; nothing is held
            // until Lock succeeds.
            sync = new object();
            isHoldingLock = false;
            productMutexes = new List<Mutex>();
            // Defaults to a machine-wide install until a registry lookup finds a per-user one.
            isInstallForAllUsers = true;
            productPath = new List<string>();
            productRelativePath = string.Empty;
            exeName = string.Empty;
            displayName = string.Empty;
            DisplayName = string.Empty;
            progRunProcessIdentifiers = new List<string>();
            productVersionDetection = CheckType.None;
            envVariable = SpecialFolders.None;
            regextension = new List<string>();
            showHistory = false;
        }

        /// <summary>
        /// Constructor for Product Class
        /// </summary>
        /// <param name="template">The definition template from which the generic product is to be created.</param>
        public GenericProduct(ProductXmlDefinition template)
        {
            // Lock state is never taken from the definition: a product built from a template
            // starts unlocked, with a fresh lock object.
            sync = new object();
            isHoldingLock = false;
            productMutexes = new List<Mutex>();
            isInstallForAllUsers = true;
            this.productPath = template.InstalledVerInformation.productRegInfo.productRegistryPath;
            this.productRelativePath = template.InstalledVerInformation.productRegInfo.RelativeFilePath;
            this.exeName = template.InstalledVerInformation.productRegInfo.ProductPathKeyName;
            // The definition's ExecutableName goes into displayName, which is later appended to
            // the registry install location.
            this.displayName = template.InstalledVerInformation.productRegInfo.ExecutableName;
            this.DisplayName = template.ProductName;
            // An empty identifier list here makes Lock succeed without any mutex and the running
            // probe report false.
            this.progRunProcessIdentifiers = template.InstalledVerInformation.ProgramRunningIdentifier;
            this.productVersionDetection = template.InstalledVerInformation.productRegInfo.ProductVersionDetection;
            this.envVariable = template.InstalledVerInformation.productRegInfo.EnvironmentVariable;
            this.regextension = template.InstalledVerInformation.productRegInfo.RegistryExtension;
            this.showHistory = template.ShowHistory;
        }

        /// <summary>
        /// Copy constructor for the GenericProduct class
        /// </summary>
        /// <param name="template">The template from which the object is to be deep copied</param>
        public GenericProduct(GenericProduct template)
        {
            // Fields are assigned, not cloned: the copy shares the lock object, the mutex list and
            // every list field with the template, while isHoldingLock is copied as a value and
            // from then on tracked separately.
            this.sync = template.sync;
            this.isHoldingLock = template.isHoldingLock;
            this.productMutexes = template.productMutexes;
            this.isInstallForAllUsers = template.isInstallForAllUsers;
            this.productPath = template.productPath;
            this.productRelativePath = template.productRelativePath;
            this.exeName = template.exeName;
            this.displayName = template.displayName;
            this.DisplayName = template.DisplayName;
            this.progRunProcessIdentifiers = template.progRunProcessIdentifiers;
            this.productVersionDetection = template.productVersionDetection;
            this.envVariable = template.envVariable;
            this.regextension = template.regextension;
            this.showHistory = template.showHistory;
        }

        #endregion

        /// <summary>
        /// Returns the executable name of GenericPRoduct
        /// </summary>
        /// <returns>Returns the executable name of GenericPRoduct</returns>
        public string getExecutableName()
        {
            // Returns the file name field appended to registry install locations, not the
            // DisplayName property.
            return this.displayName;
        }

        #region IProduct Methods


        /// <summary>
        /// The type of product being referred to.
        /// </summary>
        public override ProductTypes ProductType
        {
            // Fixed for every instance, whatever the definition holds.
            get { return ProductTypes.GenericProduct; }
        }

        /// <summary>
        /// The display name of the product.
        /// </summary>
        public override string DisplayName
        {
            // Both constructors fill productDisplayName through this setter.
            get { return productDisplayName; }
            set { productDisplayName = value; }
        }


        /// <summary>
        /// If its true its Running or if false then its not Running
        /// </summary>
        public override bool Running
        {
            // Reading this property is not side-effect free. It recreates and closes the product
            // mutexes.
            get { return CheckIfMutexExists(); }
        }

        /// <summary>
        /// Builds a subset of the given list of Updates 
        /// </summary>
        /// <param name="updates">The update list from which the sublist is to be built</param>
        /// <param name="updateLocation">The update location of the product.</param>
        /// <returns>The list containing a list of items of Update type </returns>
        public override IEnumerable<Update> BuildUpdateList(IEnumerable<Update> updates, UpdateLocation updateLocation)
        {
            // Holds one entry for each update that UpdateApplies accepts; rejected updates are
            // left out.
            List<Update> result = new List<Update>();
            Update tmpUpdate = null;

            foreach (Update update in updates)
            {
                // UpdateApplies runs GetInstalledPathname, which may set isInstallForAllUsers; the
                // MSI case below reads that field afterwards, so this call must come first.
                if (this.UpdateApplies(update))
                {
                    switch (update.Type)
                    {
                        case UpdateType.FileUpdateType:
                            // The FileUpdate is changed in place, and its DestinationFileName is
                            // built the same way UpdateApplies built the path it checked.
                            FileUpdate fUpdate = update as FileUpdate;
                            if (fUpdate != null)
                            {
                                tmpUpdate = fUpdate;
                                if (!string.IsNullOrEmpty(tmpUpdate.RelativeFilePath))
                                {
                                    // Plain string concatenation with no separator added, so the
                                    // relative path must carry its own backslashes: directory
                                    // C:\Prod, relative path \bin\ and file a.dll give
                                    // C:\Prod\bin\a.dll.
                                    fUpdate.DestinationFileName = Path.GetDirectoryName(GetInstalledPathname()) + tmpUpdate.RelativeFilePath + tmpUpdate.PrimaryFile.FileName;
                                }
                                else
                                {
                                    // The product's own relative path is the fallback when the
                                    // update gives none.
                                    fUpdate.DestinationFileName = Path.GetDirectoryName(GetInstalledPathname()) + productRelativePath + tmpUpdate.PrimaryFile.FileName;
                                }
                            }
                            break;
                        case UpdateType.InstallScriptFeaturePackUpdate:
                        case UpdateType.InstallScriptServicePackUpdate:
                        case UpdateType.InstallScriptUpdate:
                            // An update of an install-script type that is not already an
                            // InstallScriptUpdate is wrapped from its ExecutableUpdate form.
                            InstallScriptUpdate iUpdate = update as InstallScriptUpdate;
                            if (iUpdate == null)
                            {
                                iUpdate = new InstallScriptUpdate(update as ExecutableUpdate);
                            }
                            tmpUpdate = iUpdate;
                            // The setup log goes into the shared download directory under a fixed
                            // name.
                            iUpdate.SetupLogFilename = UpdateManagerConstants.DownloadDirectory + @"\Setup.log";
                            CommandLineProcesser.Process((ExecutableUpdate)iUpdate);
                            break;

                        case UpdateType.MsiBasedFeaturePackUpdate:
                        case UpdateType.MsiBasedServicePackUpdate:
                        case UpdateType.MsiBasedUpdate:
                            // MSI types are always wrapped in a new MsiUpdate, even when the
                            // update already is one.
                            MsiUpdate mUpdate = new MsiUpdate(update as ExecutableUpdate);
                            tmpUpdate = mUpdate;
                            // Copies the install scope that the registry lookup found while
                            // UpdateApplies ran for this update.
                            tmpUpdate.IsInstallForAllUsers = this.isInstallForAllUsers;

                            CommandLineProcesser.Process((ExecutableUpdate)mUpdate);
                            break;
                    }
                    result.Add(tmpUpdate);
                }
            }
            return result;
        }

        /// <summary>
        ///  This method tell the whether the it is needed to update the given Update 
        ///  depending on the Version Number of the installed Updates 
        /// </summary>
        /// <param name="update">The update to test.</param>
        /// <returns>Return true if the given update is applicable else returns false</returns>
        public override bool UpdateApplies(Update update)
        {
            bool updateApplies = false;
            // Reading the installed version runs the full registry or folder lookup, and both this
            // read and the Version parse below happen outside any try block, so their exceptions
            // reach the caller as they are.
            string installedProductVersion = this.GetInstalledVersion();
            // A product that is not installed has no version yet: it counts as the lowest one.
            Version installedVersion = installedProductVersion.Contains("Not Installed") ? new Version() : new Version(installedProductVersion);
            // A null update never applies, although the installed version has already been read by
            // this point.
            if (update == null)
            {
                updateApplies = false;
                return updateApplies;
            }
            // File updates are judged by the file on disk; all other updates by product version.
            if (update is FileUpdate)
            {
                string fileName = string.Empty;
                if (!string.IsNullOrEmpty(update.RelativeFilePath))
                {
                    fileName = Path.GetDirectoryName(GetInstalledPathname()) + update.RelativeFilePath + update.PrimaryFile.FileName;
                }
                else
                {
                    fileName = Path.GetDirectoryName(GetInstalledPathname()) + productRelativePath + update.PrimaryFile.FileName;
                }

                // A missing file, a different size or a differing hash each make the update apply;
                // only an identical size together with a matching hash rejects it.
                FileInfo fi = new FileInfo(fileName);
                if (fi.Exists)
                {
                    if (fi.Length == update.PrimaryFile.Size)
                    {
                        // Only the first hash present is checked, in the order MD5, SHA-1, SHA-2;
                        // with no hash at all, a file of the right size still counts as needing
                        // the update.
                        if (update.PrimaryFile.MD5Hash != null)
                        {
                            // The comparison is an exact string match, so the stored hash must use
                            // the same format and letter case as the generator's output.
                            if (MD5Generator.DefaultInstance.GenerateMD5Hash(fileName) == update.PrimaryFile.MD5Hash)
                            {
                                updateApplies = false;
                            }
                            else
                            {
                                updateApplies = true;
                            }
                        }
                        else if (update.PrimaryFile.SHA1Hash != null)
                        {
                            if (SHA1Generator.DefaultInstance.GenerateSHA1Hash(fileName) == update.PrimaryFile.SHA1Hash)
                            {
                                updateApplies = false;
                            }
                            else
                            {
                                updateApplies = true;
                            }
                        }
                        else if (update.PrimaryFile.SHA2Hash != null)
                        {
                            if (SHA2Generator.DefaultInstance.GenerateSHA2Hash(fileName) == update.PrimaryFile.SHA2Hash)
                            {
                                updateApplies = false;
                            }
                            else
                            {
                                updateApplies = true;
                            }
                        }
                        else
                        {
                            updateApplies = true;
                        }
                    }
                    else
                    {
                        updateApplies = true;
                    }
                }
                else
                {
                    updateApplies = true;
                }
                // A target version, when given, replaces the file comparison's result entirely.
                // Example: an identical file gives false, but a true answer from
                // TargetProductUpdateApplies turns the result to true.
                if (!string.IsNullOrEmpty(update.TargetProductVersion))
                {
                    Boolean versionForUpdate = update.TargetProductUpdateApplies(update.TargetProductVersion, installedVersion.ToString());
                    if (versionForUpdate)
                    {
                        updateApplies = true;
                    }
                    else
                    {
                        updateApplies = false;
                    }
                }
                // Unlike the non-file branch below, this is not combined with the earlier result:
                // a passing dependant check alone makes the update apply, and a failing one
                // rejects it.
                if (!string.IsNullOrEmpty(update.DependantVersion))
                {
                    Boolean versiondependant = update.DependantVersionUpdateApplies(update.DependantVersion, update.DependantProductPath);
                    if (versiondependant)
                    {
                        updateApplies = true;
                    }
                    else 
                    {
                        updateApplies = false;
                    }
                }
            }
            else
            {
                try
                {
                    // CurrentProductVersion takes precedence and TargetProductVersion is read only
                    // when it is empty; with neither, the result stays false.
                    if (!string.IsNullOrEmpty(update.CurrentProductVersion))
                    {
                        Version currentProdVersion = new Version(update.CurrentProductVersion);
                        // Strictly greater only: 2.1 against an installed 2.0.5 applies, since
                        // minor 1 beats 0, while an equal version leaves the result false. An
                        // uninstalled product reads as 0.0, so any higher version applies.
                        if (currentProdVersion > installedVersion)
                        {
                            updateApplies = true;
                        }
                    }
                    else if (!string.IsNullOrEmpty(update.TargetProductVersion))
                    {
                        Boolean versionForUpdate = update.TargetProductUpdateApplies(update.TargetProductVersion, installedVersion.ToString());
                        if (versionForUpdate)
                        {
                            updateApplies = true;
                        }
                        else
                        {
                            updateApplies = false;
                        }
                    }
                    // Here the dependant check can only narrow the result: true survives only when
                    // the version check above already passed.
                    if (!string.IsNullOrEmpty(update.DependantVersion))
                    {
                        Boolean versiondependant = update.DependantVersionUpdateApplies(update.DependantVersion, update.DependantProductPath);
                        if (versiondependant && updateApplies)
                        {
                            updateApplies = true;
                        }
                        else
                        {
                            updateApplies = false;
                        }
                    }

                }
                catch (FileNotFoundException e)
                {
                    // Each failure kind is logged with its own message and rethrown as
                    // ErrorException with ErrorReadingVersion, keeping the original as the inner
                    // exception.
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.VERSION_READ_ERROR) + e);
                    Logger.DefaultInstance.TryLog(this, e);
                    throw new ErrorException(ModelErrors.ErrorReadingVersion, e);
                }
                catch (ArgumentException e)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.VERSION_READ_ARGUMENT_ERROR) + e);
                    throw new ErrorException(ModelErrors.ErrorReadingVersion, e);
                }
                catch (System.Security.SecurityException e)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.VERSION_READ_SECURITY_ERROR) + e);
                    throw new ErrorException(ModelErrors.ErrorReadingVersion, e);
                }
                catch (IOException e)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.VERSION_READ_IO_ERROR) + e);
                    throw new ErrorException(ModelErrors.ErrorReadingVersion, e);
                }
            }
            return updateApplies;
        }

        /// <summary>
        /// Finds out if product is Installed or not
        /// </summary>
        /// <returns>True Installed, False Not installed(or could not find out if it was installed</returns>
        public override bool IsInstalled()
        {
            bool retVal = false;
            try
            {
                // The path is either a file path, a version string or a marker text, depending on
                // the detection type. A path built below a special folder counts only when its
                // file exists.
                string path = GetInstalledPathname();
                // A null path, which CheckType.None or a registry miss produces, means not
                // installed.
                if (!string.IsNullOrEmpty(path))
                {
                    if (File.Exists(path))
                    {
                        // An existing file is accepted under every detection type.
                        retVal = true;
                    }
                    else if (CheckType.EnvironmentVariableCheck != productVersionDetection && !path.Contains("Not Installed"))
                    {
                        // Under KeyValueCheck, a registry result that is not a Not Installed
                        // marker counts even without a file on disk.
                        retVal = true;
                    }
                }
            }
            catch (ArgumentException e)
            {
                // ArgumentException, SecurityException and IOException from the lookup are logged
                // and wrapped as ErrorException with ErrorReadingVersion.
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.IS_INSTALLED_FILENAME_ERROR) + e);
                throw new ErrorException(ModelErrors.ErrorReadingVersion, e);
            }
            catch (System.Security.SecurityException e)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.IS_INSTALLED_FILENAME_SECURITY_ERROR) + e);
                throw new ErrorException(ModelErrors.ErrorReadingVersion, e);
            }
            catch (IOException e)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.IS_INSTALLED_FILENAME_IO_ERROR) + e);
                throw new ErrorException(ModelErrors.ErrorReadingVersion, e);
            }
            return retVal;
        }

        /// <summary>
        /// Returns the language types that are applicable for the generic product
        /// </summary>
        /// <returns>English</returns>
        public override ICollection<string> GetApplicableLanguages()
        {
            // A new one-element array on each call, the same for every generic product.
            return new string[] { "English" };
        }



        /// <summary>
        /// Sets lock on Mutex.
        /// </summary>
        public override bool Lock()
        {
            // Shares sync with Unlock and CheckIfMutexExists, so a lock attempt and a running
            // probe on the same object never interleave.
            lock (sync)
            {
                // Repeated Lock calls while the lock is held return true without opening more
                // mutexes.
                if (isHoldingLock)
                {
                    return true;
                }
                // With no progRunProcessIdentifiers there is nothing to hold, so Lock returns
                // true, as the running check reports such a product never running.
                bool createdNew = 0 == progRunProcessIdentifiers.Count;
                try
                {
                    Mutex mutex = null;
                    foreach (string pgri in progRunProcessIdentifiers)
                    {
                        // Asks for initial ownership of the named mutex; createdNew comes back
                        // false when a mutex of that name already exists.
                        mutex = new Mutex(true, pgri, out createdNew);
                        productMutexes.Add(mutex);
                        if (!createdNew)
                        {
                            // Names after the first existing one are never opened.
                            break;
                        }
                    }
                }
                catch (UnauthorizedAccessException e)
                {
                    // A failure to create a mutex is logged and rethrown as ErrorException with
                    // ErrorCreatingMutex; mutexes opened before it stay in productMutexes and
                    // isHoldingLock stays false.
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.MUTEX_CREATE_UNAUTHORIZEDACCESS));
                    Logger.DefaultInstance.TryLog(this, e);
                    throw new ErrorException(ModelErrors.ErrorCreatingMutex, e);
                }
                catch (IOException e)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.MUTEX_CREATE_IO_EXCEPTION));
                    Logger.DefaultInstance.TryLog(this, e);
                    throw new ErrorException(ModelErrors.ErrorCreatingMutex, e);
                }
                catch (ApplicationException e)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.MUTEX_CREATE_ERROR));
                    Logger.DefaultInstance.TryLog(this, e);
                    throw new ErrorException(ModelErrors.ErrorCreatingMutex, e);
                }

                // Only the last name tried decides the result. The lock is held only when every
                // name was newly created; otherwise the mutexes opened so far are closed again.
                if (!createdNew)
                {
                    CloseMutex();
                    productMutexes.Clear();
                    isHoldingLock = false;
                    return false;
                }
                isHoldingLock = true;
                return true;
            }
        }

        /// <summary>
        /// Unsets lock on Mutex.
        /// </summary>
        public override void Unlock()
        {
            lock (sync)
            {
                // Calling Unlock when Lock failed or was never called does nothing: no mutex is
                // closed and the flag stays false.
                if (!isHoldingLock)
                {
                    return;
                }
                // Close runs before Clear because once the list is cleared this object can no
                // longer reach the mutexes to close them.
                CloseMutex();
                productMutexes.Clear();
                isHoldingLock = false;
            }
        }

        /// <summary>
        /// Checks if the current updatable is allowed to show History
        /// </summary>
        /// <returns>true if Show History is enabled else returns false</returns>
        public override bool IsShowHistoryEnabled()
        {
            return showHistory;
        }

        #endregion

        #region Private/Protected Methods

        /// <summary>
        /// This is used to check if the process/application for which the UM works
        /// is running or not
        /// </summary>
        /// <returns>true/false(the method is called Running as it checks if the Updatable is running)</returns>
        bool CheckIfMutexExists()
        {

            // Probes whether the product runs by trying to create each named mutex itself: a name
            // that already exists means it was created elsewhere.
            lock (sync)
            {
                // While this object holds the lock, its own mutexes would make every name exist,
                // so the probe is skipped and the product is reported as not running.
                if (isHoldingLock)    /* Process can only trap its own mutex */
                {
                    return false;
                }

                bool runOnce = false;
                try
                {
                    Mutex m = null;
                    if (productMutexes != null)
                    {
                        // Clears whatever an earlier probe left in the list before opening new
                        // probe mutexes.
                        productMutexes.Clear();
                    }

                    if (progRunProcessIdentifiers != null && progRunProcessIdentifiers.Count > 0)
                    {
                        foreach (string pgri in progRunProcessIdentifiers)
                        {
                            // Example with names A and B: A is created new and B already exists,
                            // so the loop stops at B with runOnce false and Running returns true;
                            // if both are new, runOnce ends true and Running returns false.
                            m = new Mutex(true, pgri, out runOnce);
                            productMutexes.Add(m);
                            if (!runOnce)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // With no names to probe, the product is never reported running.
                        runOnce = true;
                    }

                }
                catch (UnauthorizedAccessException e)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.MUTEX_CREATE_UNAUTHORIZEDACCESS));
                    Logger.DefaultInstance.TryLog(this, e);
                    throw new ErrorException(ModelErrors.ErrorCreatingMutex, e);
                }
                catch (IOException e)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.MUTEX_CREATE_IO_EXCEPTION));
                    Logger.DefaultInstance.TryLog(this, e);
                    throw new ErrorException(ModelErrors.ErrorCreatingMutex, e);
                }
                catch (ApplicationException e)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.MUTEX_CREATE_ERROR));
                    Logger.DefaultInstance.TryLog(this, e);
                    throw new ErrorException(ModelErrors.ErrorCreatingMutex, e);
                }
                finally
                {
                    // Runs on success and on failure, so a probe keeps nothing open; the closed
                    // mutexes stay in the list until a later Clear.
                    CloseMutex();   /* release the mutex in the end always */
                }
                if (!runOnce)
                {
                    isHoldingLock = false;
                    return true;
                }

                // The probe mutexes were just closed, so no lock is held: a later Lock call
                // creates the mutexes anew.
                isHoldingLock = false;
                return false;
            }
        }

        /// <summary>
        /// Closes all open mutexes
        /// </summary>
        public void CloseMutex()
        {
            // Closes every mutex in the list but leaves the list as it is; Lock and Unlock clear
            // it afterwards, and the probe leaves it for its next run to clear.
            if (productMutexes != null)
            {
                foreach (Mutex m in productMutexes)
                {
                    m.Close();
                }
            }
        }

        /// <summary>
        /// Gets installed version from registry
        /// </summary>
        /// <returns>Returns "Not Installed" if product is not installed</returns>
        public override string GetInstalledVersion()
        {
            string retVal = null;
            try
            {
                // IsInstalled runs the full path lookup, and GetInstalledPathname below runs it a
                // second time.
                if (IsInstalled())
                {
                    string pathname = GetInstalledPathname();
                    // A path holding the Not Installed marker is passed through as the version
                    // text, which UpdateApplies maps to version 0.0.
                    if (!pathname.Contains("Not Installed"))
                    {
                        // The version comes from the file's ProductVersion resource, cut at the
                        // first space: 4.2.1 beta becomes 4.2.1, which then parses as a Version.
                        FileVersionInfo fiv = FileVersionInfo.GetVersionInfo(pathname);
                        if (fiv.ProductVersion.Contains(" "))
                        {
                            retVal = fiv.ProductVersion.Substring(0, fiv.ProductVersion.IndexOf(' '));
                        }
                        else
                        {
                            retVal = fiv.ProductVersion;
                        }
                    }
                    else
                    {
                        retVal = pathname;
                    }
                }
                else
                {
                    // Callers look for this exact text with Contains.
                    retVal = "Not Installed";
                }
            }
            catch (FileNotFoundException e)
            {
                // FileNotFoundException and ArgumentException are logged before being rethrown;
                // SecurityException and IOException are rethrown here without logging.
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.VERSION_READ_ERROR));
                Logger.DefaultInstance.TryLog(this, e);
                throw e;
            }
            catch (ArgumentException e)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.VERSION_READ_ARGUMENT_ERROR));
                Logger.DefaultInstance.TryLog(this, e);
                throw e;
            }
            catch (System.Security.SecurityException e)
            {
                throw e;
            }
            catch (IOException e)
            {
                throw e;
            }
            return retVal;
        }

        /// <summary>
        /// This is method determine product executable filename along with its path where it is installed.
        /// </summary>
        /// <returns>Full path of product executable if installed else returns "Not Installed"</returns>
        private string GetInstalledPathname() //throws System.Security.SecurityException, ArgumentException
        {
            // Set only when a registry lookup finds the product; it decides whether displayName is
            // appended at the end.
            bool isproductFoundRegistry = false;
            try
            {
                string pathname = null;
                string pathName = string.Empty;
                // Under EnvironmentVariableCheck the path is a special folder joined with
                // productRelativePath and is taken as the full path to the executable, with no
                // file name appended.
                if (CheckType.EnvironmentVariableCheck == productVersionDetection)
                {
                    // For SpecialFolders.None or any value not listed, pathName stays empty and
                    // Path.Combine returns productRelativePath unchanged.
                    switch (envVariable)
                    {
                        case SpecialFolders.CommonApplicationData:
                            pathName = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                            break;
                        case SpecialFolders.ApplicationData:
                            pathName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                            break;
                        case SpecialFolders.CommonProgramFiles:
                            pathName = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                            break;
                        case SpecialFolders.ProgramFiles:
                            pathName = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                            break;
                        case SpecialFolders.System:
                            pathName = Environment.GetFolderPath(Environment.SpecialFolder.System);
                            break;
                    }
                    // Example: ProgramFiles at C:\Program Files with relative path Prod\app.exe
                    // gives C:\Program Files\Prod\app.exe; a rooted relative path replaces the
                    // folder entirely.
                    pathname = System.IO.Path.Combine(pathName, productRelativePath);
                }
                else if (CheckType.KeyValueCheck == productVersionDetection)
                {

                    // Under KeyValueCheck the registry paths are tried in order, and the first one
                    // that yields a usable location wins.
                    foreach (String pp in productPath)
                    {
                        // Keys are opened read-only below HKEY_LOCAL_MACHINE and disposed after
                        // each path; a missing key is skipped.
                        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(pp))
                        {
                            if (key != null)
                            {
                                // A value holding the Not Installed marker sends the loop on to
                                // the next path; when no later path replaces it, the marker itself
                                // is returned and callers treat the product as not installed.
                                pathname = key.GetValue(exeName, null) as String;
                                if (pathname != null)
                                {
                                    if (pathname.Contains("Not Installed"))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        isproductFoundRegistry = true;
                                        break;
                                    }
                                }
                                else if (regextension != null)
                                {
                                    // Without the value, each extension is tried first as a
                                    // machine-wide sub-key and then as a per-user one; a hit needs
                                    // the value to name an existing directory that contains the
                                    // displayName file.
                                    foreach (string rext in regextension)
                                    {
                                        // In the machine-wide form the extension is joined to the
                                        // path with a backslash.
                                        pathname = RegistryInfoProvider.GetRegKeyValue(RegistryInfoProvider.HKEY_LOCAL_MACHINE, (pp + @"\" + rext), exeName);
                                        //if exe is found then from below check will succeed
                                        if (pathname != null && Directory.Exists(pathname) && File.Exists(Path.Combine(pathname, displayName)))
                                        {
                                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.PRODUCT_INSTALL_LOCATION_64));
                                            isInstallForAllUsers = true;
                                            isproductFoundRegistry = true;
                                            break;
                                        }
                                        // The current user's account name is translated to its
                                        // security identifier for the per-user key; a failed
                                        // translation is only logged, and the finally block logs
                                        // the identity details either way.
                                        SecurityIdentifier securityIdentify = null;
                                        WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent();
                                        String userName = windowsIdentity.Name;
                                        try
                                        {
                                            securityIdentify = (SecurityIdentifier)new NTAccount(userName).Translate(typeof(SecurityIdentifier));
                                        }
                                        catch (Exception e)
                                        {
                                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.EXCEPTION_CONVERTING_USER_SECUREITY_IDENTIFIER) + e);
                                        }
                                        finally
                                        {
                                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.CURRENT_WINDOW_IDENTITY_USER_NAME) + userName);
                                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.CURRENT_WINDOW_IDENTITY_ISAUTHENTICATED) + windowsIdentity.IsAuthenticated.ToString());
                                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.CURRENT_WINDOW_IDENTITY_AUTHENTICATION_TYPE) + windowsIdentity.AuthenticationType);
                                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.CURRENT_WINDOW_IDENTITY_OWNER) + windowsIdentity.Owner);
                                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.CURRENT_WINDOW_IDENTITY_USER) + windowsIdentity.User);
                                        }
                                        string securityIdentifierVal = securityIdentify.ToString();

                                        // In the per-user form the path, security identifier and
                                        // extension are joined with no separators added, so the
                                        // configured path and extension must supply them.
                                        pathname = RegistryInfoProvider.GetRegKeyValue(RegistryInfoProvider.HKEY_LOCAL_MACHINE, (pp + securityIdentifierVal + rext), exeName);
                                        //if exe is found then from below check will succeed
                                        if (pathname != null && Directory.Exists(pathname) && File.Exists(Path.Combine(pathname, displayName)))
                                        {
                                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.PRODUCT_INSTALL_LOCATION_32));
                                            // A per-user hit marks the install as not for all
                                            // users, which BuildUpdateList passes on to MSI
                                            // updates.
                                            isInstallForAllUsers = false;
                                            isproductFoundRegistry = true;
                                            break;
                                        }
                                    }
                                    // Leaves the outer path loop as well once an extension has
                                    // matched.
                                    if (isproductFoundRegistry)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Only registry hits get displayName appended, and only when the text is not a
                // marker: value C:\Prod and displayName app.exe give C:\Prod\app.exe.
                if (!string.IsNullOrEmpty(pathname))
                {
                    if (!pathname.Contains("Not Installed") && !pathname.Contains("Not Supported"))
                    {
                        if (isproductFoundRegistry)
                        {
                            pathname = Path.Combine(pathname, (displayName));
                        }
                    }
                }
                return pathname;
            }
            catch (ArgumentException e)
            {
                // Each failure is logged with a message for its kind and rethrown; IsInstalled
                // turns ArgumentException and SecurityException from here into ErrorException.
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.PRODUCT_INSTALL_EXCEPTION));
                Logger.DefaultInstance.TryLog(this, e);
                throw e;
            }
            catch (System.Security.SecurityException e)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.PRODUCT_INSTALL_SECURITY_EXCEPTION));
                Logger.DefaultInstance.TryLog(this, e);
                throw e;
            }
            catch (Exception e)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ModelConstants.PRODUCT_INSTALL_OTHER_EXCEPTION));
                Logger.DefaultInstance.TryLog(this, e);
                throw e;
            }
        }

        #endregion
    }
}
