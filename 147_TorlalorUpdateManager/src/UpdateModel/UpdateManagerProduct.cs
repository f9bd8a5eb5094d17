namespace Torlalor.UpdateManager.UpdateModel
{
    using Torlalor.UpdateManager.Localization;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Threading;
    using Torlalor.UpdateManager.Utilities;

    /// <summary>
    /// This object represents an Update Manager product.
    /// </summary>
    internal sealed class UpdateManagerProduct : Product
    {
        /// <summary>
        /// A lock to control concurrent access to product mutexes
        /// </summary>
        private static object _lockObject = new object();

        /// <summary>
        /// Mutex lock for the corresponding product
        /// </summary>
        private static Mutex _lock = null;

        /// <summary>
        /// Counter used to ensure that an product is unlocked only by the thread that locked it
        /// If there are multiple locks on an product by the same thread, it needs to be unlocked
        /// the same number of times. Although this does not provide true resource locking, it does
        /// keep apiece of mind for the unlock code
        /// </summary>
        private static int _lockCount = 0;

        /// <summary>
        /// True if Update Manager history should be displayed
        /// </summary>
        private static bool _showHistory = false;

        /// <summary>
        /// The lock fields are static, so constructing a second instance keeps any mutex already
        /// held and its count; the count is reset only when no mutex is held.
        /// </summary>
        public UpdateManagerProduct(bool ShowHistory)
        {
            lock (_lockObject)
            {
                if (_lock == null)
                {
                    _lockCount = 0;
                }
                _showHistory = ShowHistory;
            }
        }

        /// <summary>
        /// Gets the type of the product being updated.
        /// </summary>
        public override ProductTypes ProductType
        {
            get { return ProductTypes.UpdateManager; }
        }

        /// <summary>
        /// Gets or sets displayable name of the product being updated.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return (Strings.UpdateManagerTitle);
            }
            set
            {
                // The display name is fixed.
            }
        }

        /// <summary>
        /// Given a complete list of updates, returns a list of updates specific to
        /// Update Manager. This typically will be an update to Update Manager, but
        /// may also be its Integrity Bridge. 
        /// </summary>
        /// <param name="updates">The complete list of available updates.</param>
        /// <returns>A list of applicable updates for Update Manager</returns>
        public override IEnumerable<Update> BuildUpdateList(IEnumerable<Update> updates, UpdateLocation updateLocation)
        {
            List<Update> pUpdates = new List<Update>();

            // The running assembly's version is the installed version, because this product is the
            // updater itself.
            Version CurrentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            if (updates != null)
            {
                foreach (var update in updates)
                {
                    if (ProductTypes.UpdateManager == update.Product)
                    {
                        if (new Version(update.CurrentProductVersion) > CurrentVersion)
                        {
                            // Create an update that uses an msi for updates.
                            MsiUpdate msiUpdate = new MsiUpdate((ExecutableUpdate)update);

                            // Update certain command line switches to be msi appropriate
                            CommandLineProcesser.Process(msiUpdate);

                            pUpdates.Add(msiUpdate);
                            // Only the first newer Update Manager package in the list's order is
                            // taken, even if a later one has a higher version.
                            break;
                        }
                    }
                }
            }

            return pUpdates;
        }

        /// <summary>
        /// Whether or not the Update Manager update still applies
        /// </summary>
        /// <param name="update">An update.</param>
        /// <returns>True if the specified update applies to this product</returns>
        public override bool UpdateApplies(Update update)
        {
            // A null update, another product, or a version equal to or older than the running one
            // yields false.
            bool iSApplicable = false;

            if (update != null)
            {
                if (ProductTypes.UpdateManager == update.Product)
                {
                    Version CurrentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                    // Uses the same rule as BuildUpdateList, so an update stops applying once the
                    // running version has caught up with it.
                    if (new Version(update.CurrentProductVersion) > CurrentVersion)
                    {
                        iSApplicable = true;
                    }
                    else
                    {
                        iSApplicable = false;
                    }
                }
                else
                {
                    iSApplicable = false;
                }
            }

            return iSApplicable;
        }

        /// <summary>
        /// Gets a value indicating whether or not Update Manager is running.
        /// </summary>
        public override bool Running
        {
            get
            {
                lock (_lockObject)
                {
                    // If we hold the lock ourself, report that no other instance is running
                    if (_lock != null)
                    {
                        return false;
                    }

                    // Note that OpenExisting does NOT lock the mutex. We only check that it exists
                    try
                    {
                        // Opening the name succeeds while any process still has a handle to it, so
                        // success alone means another copy is running; the handle is closed at
                        // once because it is only a probe.
                        Mutex mutexTemp = Mutex.OpenExisting(UpdateManagerConstants.UpdateManagerMutexString);
                        mutexTemp.Close();
                        return true;
                    }
                    catch (WaitHandleCannotBeOpenedException)
                    {
                        return false;
                    }
                }
            }
        }

        public override bool Lock()
        {
            bool pCreatedNew = true;

            lock (_lockObject)
            {
                // A second Lock while this process already holds the mutex only raises the count
                // and returns true; no new handle is opened.
                if (_lock != null)
                {
                    // We already have the lock. Just bump up the count
                    pCreatedNew = true;
                    _lockCount++;
                }
                else
                {
                    // Ohterwise, we are free to get the lock, so create the mutex which is the lock
                    _lock = new Mutex(true, UpdateManagerConstants.UpdateManagerMutexString, out pCreatedNew);
                    // With initiallyOwned true, ownership is granted only when the mutex is
                    // created here; an existing mutex means another copy holds the system-wide
                    // name, so this handle is closed and Lock returns false.
                    if (pCreatedNew == false)
                    {
                        // We did not really "create" the mutex, it already existed, so go ahead and close
                        // this instane (before the "real" owning instance gets a WaitHandleClosed exception)
                        _lock.Close();
                        _lock = null;
                    }
                    else
                    {
                        // We really got the lock. Keep track of the count, because the Mutex is thread-specific
                        // and we need to make sure that unlocks only happen from the "owner" thread
                        _lockCount++;
                    }
                }
            }

            return pCreatedNew;
        }

        public override void Unlock()
        {
            lock (_lockObject)
            {
                // Each Unlock matches one successful Lock: the handle is closed and the count reset
                // to zero only when the last nested Lock has been matched.
                if (_lock != null)
                {
                    _lockCount--;
                    if (_lockCount <= 0)
                    {
                        _lock.Close();
                        _lock = null;
                        _lockCount = 0;
                    }
                }
            }
        }


        /// <summary>
        /// Determines if this product is installed on this computer.
        /// Note that Update Manager IS the product being updated,
        /// so just return true here.
        /// </summary>
        /// <returns>True</returns>
        public override bool IsInstalled()
        {
            return true;
        }

        /// <summary>
        /// Determines if the Show History button is enabled.
        /// </summary>
        /// <returns>true if the Show History should be enabled. false otherwise.</returns>
        public override bool IsShowHistoryEnabled()
        {
            return _showHistory;
        }

        /// <summary>
        /// Returns the language code of the current culture.
        /// </summary>
        /// <returns>A list holding the two-letter language code of the current culture.</returns>
        public override ICollection<string> GetApplicableLanguages()
        {
            // Only the current UI culture's language is reported, so packages are chosen for the
            // language now in use.
            return new string[] { LocaleManager.CurrentCulture.TwoLetterISOLanguageName };
        }

        /// <summary>
        /// Returns the version of the installed product.
        /// </summary>
        /// <returns>The version of the installed product.</returns>
        public override string GetInstalledVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
