/*
 * Finds the updates that apply to the products on this machine, picks a concrete provider subclass
 * by update source, and offers static helpers that sort out prerequisites and OS compatibility.
 * GetAvailableUpdates drives the flow: it chooses a provider, reads each update definition, builds
 * Product objects from each product definition, parses and filters that product's update XML, and
 * lets the provider fill in each update. The static product dictionary, guarded by
 * syncProductList, is filled during that pass. GetProduct and UpdateApplies read it later, so they
 * only find products registered by an earlier GetAvailableUpdates call. PushFrequency is also
 * static and shared by all providers.
 */
namespace Torlalor.UpdateManager.UpdateModel
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Xml;
    using Torlalor.UpdateManager.Errors;
    using Torlalor.UpdateManager.UpdateLib.UpdateModel;
    using Torlalor.UpdateManager.Unmanaged;
    using Torlalor.UpdateManager.Utilities;
    using Torlalor.UpdateManager.UpdateModel.Xml;

    /// <summary>
    /// Base for the source-specific providers. The abstract members hold the per-source work of
    /// reading definitions and XML, while the static members build the update list from their
    /// results.
    /// </summary>
    public abstract class UpdateProvider
    {
        /// <summary>
        /// Calls the WinINet InternetGetConnectedState function and returns its result; the
        /// connection-type flags it reports are ignored.
        /// </summary>
        private static bool M_InternetAccess()
        {
            int flags;

            return DllImports.InternetGetConnectedState(out flags, 0);
        }

        /// <summary>
        /// Shared by every provider; set only during push requests, after each product-definition
        /// list has been read.
        /// </summary>
        private static TimeSpan pushFrequency;

        public static readonly string DefinitionsFileName;

        private static readonly string defaultDefinitionsUrl;

        public static readonly string ProductName;

        /// <summary>
        /// The request passed in at construction, kept for subclasses to use.
        /// </summary>
        protected UpdateRequest _request;

        /// <summary>
        /// Returns the top-level update definitions. Callers use each entry's Location,
        /// ProductName, Language and ShowError values.
        /// </summary>
        internal abstract List<UpdateXmlDefinition> GetDefinitions();

        /// <summary>
        /// Returns the product definitions found at a definition's location for one product name.
        /// </summary>
        internal abstract List<ProductXmlDefinition> GetDefinitions(string url, string productName);

        /// <summary>
        /// Supplies the update XML text that XmlParserManager.ParseUpdates turns into Update
        /// objects.
        /// </summary>
        internal abstract string GetXmlFileContents(ProductXmlDefinition xmlDefinition);

        /// <summary>
        /// Called once per update, and per direct prerequisite, after PopulateUpdate has set the
        /// local file names.
        /// </summary>
        internal abstract void ProcessUpdate(Update update, UpdateXmlDefinition xmlDefinition);

        /// <summary>
        /// Returning true stops GetDefinitionCode at this definition, and the out values become
        /// that method's result.
        /// </summary>
        internal abstract bool GetDefinitonCodeInfo(string url, string productName, string defCode, out string expiryDate, out string status);

        /// <summary>
        /// Receives the list returned for the previous definition and returns the list handed to
        /// the next one.
        /// </summary>
        internal abstract List<DefCodeInfo> GetDefinitionCodesInfo(string url, string productName, List<DefCodeInfo> defCodeInfoList);

        public static string Message
        {
            get
            {
                // Forwards the static message kept by UpdateDefinitionsXmlParser, so it holds
                // whatever the last parse left there.
                return UpdateDefinitionsXmlParser.Message;
            }
        }

        public static TimeSpan PushFrequency
        {
            get
            {
                return pushFrequency;
            }

            protected set
            {
                pushFrequency = value;
            }
        }

        /// <summary>
        /// Subclasses are created only through GetProvider, which passes the caller's request
        /// through unchanged.
        /// </summary>
        protected UpdateProvider(UpdateRequest request)
        {
            this._request = request;
        }

        private static Dictionary<string, Product> dictProducts = new Dictionary<string, Product>();

        /// <summary>
        /// Lock object for dictProducts. It covers both swapping the whole dictionary and the add
        /// and lookup helpers.
        /// </summary>
        private static object syncProductList = new object();

        /// <summary>
        /// The lock covers only reading or replacing the reference; code that uses the returned
        /// dictionary afterwards runs outside it.
        /// </summary>
        public static Dictionary<string, Product> ProductList
        {
            get
            {
                lock (syncProductList)
                {
                    return dictProducts;
                }
            }

            set
            {
                lock (syncProductList)
                {
                    dictProducts = value;
                }
            }
        }

        static UpdateProvider()
        {
            DefinitionsFileName = "UploadInfo.xml";
            defaultDefinitionsUrl = "" + DefinitionsFileName;
            ProductName = "";

            if (dictProducts == null)
            {
                dictProducts = new Dictionary<string, Product>();
            }
        }

        /// <summary>
        /// Returns the updates that apply, with prerequisites linked in and prerequisite-only
        /// updates removed. The display names of products whose updates could not be read go into
        /// failedProducts. Errors that are not ErrorException are logged and wrapped as
        /// RetrieveAvailableUpdatesError. Products seen here are registered in the static
        /// dictionary for later GetProduct and UpdateApplies calls.
        /// </summary>
        public static List<Update> GetAvailableUpdates(UpdateRequest request, out List<string> failedProducts)
        {
            #region Check Internet
            // The connectivity check uses the location option saved in appSettings.xml, not
            // request.UpdateLocation. If the file or the setting is missing, the path stays null
            // and no check is made.
            string updateLocationFilePath = null;
            XmlDocument doc = new XmlDocument();
            if (File.Exists(Path.Combine(UpdateManagerConstants.SettingsFolder, "appSettings.xml")))
            {
                doc.Load(Path.Combine(UpdateManagerConstants.SettingsFolder, "appSettings.xml"));
                XmlNode node = doc.DocumentElement.SelectSingleNode("//appSettings/Setting[@name='UpdatesDefinitionLocationOption']/value");
                if (node != null)
                {
                    updateLocationFilePath = node.InnerText;
                }
            }

            // Compares against the enum name, so the stored setting must match the text of
            // UpdateLocation.Internet exactly.
            if (UpdateLocation.Internet.ToString() == updateLocationFilePath)
            {
                if (!M_InternetAccess())
                {
                    Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("ModelErrors.NotConnectedToInternet"));
                    throw new ErrorException(ModelErrors.NotConnectedToInternet);
                }
            }

            #endregion

            #region Retrieve Updates
            try
            {
                // The provider follows the request's location. The settings-file option above only
                // decides whether connectivity is checked.
                UpdateProvider provider = GetProvider(request);

                List<Update> availableUpdates = new List<Update>();
                failedProducts = new List<string>();

                foreach (UpdateXmlDefinition itemDefinitions in provider.GetDefinitions())
                {
                    try
                    {
                        string location = itemDefinitions.Location;
                        // Each update definition points to a location that lists product
                        // definitions. Any ErrorException thrown here or below that is not
                        // rethrown is handled per definition by the catch further down, so the
                        // other definitions still get processed.
                        foreach (ProductXmlDefinition productDefinition in provider.GetDefinitions(location, itemDefinitions.ProductName))
                        {
                            // CreateProd returns one Product. Its concrete type depends on which
                            // flags the definition's Products value carries.
                            List<Product> foundProducts = CreateProd(productDefinition);
                            foreach (Product product in foundProducts)
                            {
                                //Update Products based on condition like L9 business rule
                                if (!product.IsInstalled() && ProductTypes.INSITE == product.ProductType && Directory.Exists(UpdateManagerConstants.FIRSTFolder))
                                {
                                    // When the INSITE product is not installed, rules files in
                                    // FIRSTFolder whose names contain the generic rules name are
                                    // made writable and deleted. The file named INSITE_RulesFile_9
                                    // is kept.
                                    foreach (string fileName in Directory.GetFiles(UpdateManagerConstants.FIRSTFolder))
                                    {
                                        string filSuffix = Path.GetFileNameWithoutExtension(fileName);
                                        if (filSuffix.Contains(UpdateManagerConstants.INSITE_RulesFileGenericName) && filSuffix != UpdateManagerConstants.INSITE_RulesFile_9)
                                        {
                                            FileInfo fi = new FileInfo(fileName);
                                            fi.IsReadOnly = false;
                                            File.Delete(fileName);
                                            Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("UpdateProvider.InSiteDeleteFileMessage") + fileName);
                                        }
                                    }
                                }

                                // New for each product, so parsedUpdates only ever holds this
                                // product's updates when it is handed to BuildUpdateList.
                                List<Update> parsedUpdates = new List<Update>();

                                //Determine which updates are valid to be parsed for this product
                                if ((productDefinition.Products & product.ProductType) != 0)
                                {
                                    // The definition's language is lowercased before the lookup in
                                    // the product's languages. The All constant is compared as
                                    // written.
                                    if ((product.GetApplicableLanguages().Contains(itemDefinitions.Language.ToLower()) || itemDefinitions.Language == UpdateManagerConstants.All))
                                    {
                                        try
                                        {
                                            // The order matters: the product is registered only
                                            // after its XML parses. Filtering then leaves only
                                            // updates of this product type and install state, and
                                            // SetupUpdates fills in file names and location before
                                            // the updates are collected.
                                            List<Update> updates = XmlParserManager.ParseUpdates(provider.GetXmlFileContents(productDefinition));
                                            AddProdToDict(productDefinition.ProductID, product);
                                            List<Update> returnUpdates = GetFilteredUpdate(updates, request.PushUpdates, product.ProductType, product.IsInstalled());
                                            SetupUpdates(request.UpdateLocation, provider, returnUpdates, itemDefinitions);
                                            parsedUpdates.AddRange(returnUpdates);
                                        }
                                        catch (ErrorException xmlEx)
                                        {
                                            // Only IO, download and parser failures are handled
                                            // per product. Any other ErrorException is rethrown to
                                            // the per-definition catch, and the sibling catch
                                            // below does not see it.
                                            if (xmlEx.ErrorNumber == (int)ModelErrors.IOExceptionOccurred ||
                                                        xmlEx.ErrorNumber == (int)ModelErrors.ProductXMLDownloadFailed ||
                                                        xmlEx.ErrorNumber == (int)ModelErrors.ParserExceptionOccurred)
                                            {
                                                // When both the definition and the product
                                                // definition have ShowError set, the failure is
                                                // reported to the caller through failedProducts,
                                                // once per display name. Otherwise it is only
                                                // logged.
                                                if (itemDefinitions.ShowError && productDefinition.ShowError)
                                                {
                                                    Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("UpdateProvider.ErrorWhileRetrievingUpdates") + LogMessages.GetLogMessage("UpdateProvider.ProductUpdate"));
                                                    Logger.DefaultInstance.TryLog(null, xmlEx.ToString());

                                                    if (!failedProducts.Contains(product.DisplayName))
                                                    {
                                                        failedProducts.Add(product.DisplayName);
                                                    }
                                                }
                                                else
                                                {
                                                    Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("UpdateProvider.ErrorWhileRetrievingUpdates") + LogMessages.GetLogMessage("UpdateProvider.ConfigurationXML") + itemDefinitions.Location + LogMessages.GetLogMessage("UpdateProvider.ProductError"));
                                                    Logger.DefaultInstance.TryLog(null, xmlEx);
                                                }
                                            }
                                            else
                                            {
                                                throw;
                                            }
                                        }
                                        catch (Exception svcEx)
                                        {
                                            // Unexpected errors stop the whole run when both
                                            // ShowError flags are set, and are wrapped by the
                                            // outermost catch. Otherwise they are logged and the
                                            // next product is tried.
                                            if (itemDefinitions.ShowError && productDefinition.ShowError)
                                            {
                                                throw;
                                            }
                                            Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("UpdateProvider.ConfigurationXML") + itemDefinitions.Location + LogMessages.GetLogMessage("UpdateProvider.ProductError"));
                                            Logger.DefaultInstance.TryLog(null, svcEx);
                                        }
                                        // Runs even after a parse failure was handled above. In
                                        // that case parsedUpdates is empty and nothing is added.
                                        try
                                        {
                                            if (parsedUpdates != null && parsedUpdates.Count > 0)
                                            {
                                                availableUpdates.AddRange(product.BuildUpdateList(parsedUpdates, request.UpdateLocation));
                                            }
                                        }
                                        catch (ErrorException)
                                        {
                                            throw;
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("UpdateProvider.ProductUpdateError") + product.DisplayName);
                                            Logger.DefaultInstance.TryLog(null, ex.ToString());
                                            // ErrorExceptions from BuildUpdateList pass through
                                            // unchanged; anything else is logged and wrapped as
                                            // ErrorParsingUpdatesFromXml.
                                            throw new ErrorException(ModelErrors.ErrorParsingUpdatesFromXml, ex);
                                        }
                                    }
                                }
                            }
                            if (request.PushUpdates)
                            {
                                // Takes the frequency the definitions parser last read, so with
                                // several definitions the last one read wins.
                                PushFrequency = UpdateDefinitionsXmlParser.PushFrequency;
                            }
                        }
                    }
                    catch (ErrorException updateDefErr)
                    {
                        // A failed download or IO error skips the rest of this definition only.
                        // The product name attached to the exception's Data, when present, is
                        // reported as failed.
                        if (updateDefErr.ErrorNumber == (int)ModelErrors.IOExceptionOccurred ||
                            updateDefErr.ErrorNumber == (int)ModelErrors.ProductXMLDownloadFailed)
                        {
                            Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("UpdateProvider.ProductUpdate"));
                            Logger.DefaultInstance.TryLog(null, updateDefErr.ToString());

                            //Catch the products for which the updates were not retrieved from definitions xml.
                            if (updateDefErr.Data != null && 0 < updateDefErr.Data.Count && updateDefErr.Data.Contains(UpdateManagerConstants.ProductNameKey))
                            {
                                failedProducts.Add(updateDefErr.Data[UpdateManagerConstants.ProductNameKey].ToString());
                            }
                        }
                        else
                        {
                            throw;
                        }
                    }
                }

                // A copy is passed in. ProcessPrerequisiteUpdates links Update objects to each
                // other and returns a new list without the updates marked IsPrerequisite.
                availableUpdates = ProcessPrerequisiteUpdates(new List<Update>(availableUpdates));

                if (availableUpdates.Count > 0)
                {
                    // Records the executable name for INSITE updates and generic-product updates
                    // through ProductExecutableList. Other product types record nothing.
                    ProductExecutableList productExecutableList = new ProductExecutableList();

                    foreach (Update update in availableUpdates)
                    {
                        ProductTypes productType = update.Product;

                        string executableName = null;

                        bool flag = true;

                        if (ProductTypes.INSITE == productType && flag)
                        {
                            using (INSITEProduct insiteProduct = new INSITEProduct())
                            {
                                executableName = UpdateManagerConstants.INSITE_ExeName;
                                flag = false;
                            }
                        }

                        if (ProductTypes.GenericProduct == productType)
                        {
                            // The product comes from the dictionary filled above, keyed by the
                            // update's ProductId. The cast assumes the registered product for a
                            // generic update is a GenericProduct.
                            Product product = GetProduct(update.ProductId);
                            new GenericProduct();
                            executableName = ((GenericProduct)product).getExecutableName();
                        }

                        if (executableName != null)
                        {
                            ProductExecutableName productExecutableName = new ProductExecutableName();
                            productExecutableName.ProductId = update.ProductId;
                            productExecutableName.ExecutableName = executableName;
                            productExecutableList.SetProductExecutableName(productExecutableName);
                        }
                    }
                }
                
                return availableUpdates;
            }
            catch (ErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("Product.RetrieveAvailableUpdatesError"));
                Logger.DefaultInstance.TryLog(null, ex);
                throw new ErrorException(ModelErrors.RetrieveAvailableUpdatesError, ex);
            }

            #endregion
        }

        /// <summary>
        /// Searches every update definition from an Internet provider for defCode and stops at the
        /// first definition that reports it. The out values are reset to empty first. If no
        /// definition matches, expiryDate and status keep whatever the last provider call wrote.
        /// </summary>
        public static bool GetDefinitionCode(string defCode, out string productNameOutParam, out string expiryDate, out string status)
        {
            bool bFound = false;
            productNameOutParam = string.Empty;
            expiryDate = string.Empty;
            status = string.Empty;

            try
            {
                UpdateProvider provider = GetProvider(new UpdateRequest(ProductTypes.All, UpdateLocation.Internet, false, false));
                foreach (UpdateXmlDefinition updateXmlDefinition in provider.GetDefinitions())
                {
                    string location = updateXmlDefinition.Location;
                    if (provider.GetDefinitonCodeInfo(location, updateXmlDefinition.ProductName, defCode, out expiryDate, out status))
                    {
                        productNameOutParam = updateXmlDefinition.ProductName;
                        bFound = true;
                        break;
                    }
                }
            }
            catch (ErrorException xmlEx)
            {
                if (xmlEx.ErrorNumber == (int)ModelErrors.IOExceptionOccurred ||
                    xmlEx.ErrorNumber == (int)ModelErrors.ProductXMLDownloadFailed)
                {
                    Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("UpdateProvider.ProductUpdate"));
                    Logger.DefaultInstance.TryLog(null, xmlEx.ToString());
                }
            }

            return bFound;
        }

        /// <summary>
        /// Passes the code list through each definition's provider call in turn, so every
        /// definition can update entries that earlier ones returned. A null list is returned as
        /// null, although the definitions are still fetched.
        /// </summary>
        public static List<DefCodeInfo> GetDefinitionCodesList(List<DefCodeInfo> defCodeInfoList)
        {
            try
            {
                UpdateProvider provider = GetProvider(new UpdateRequest(ProductTypes.All, UpdateLocation.Internet, false, false));
                List<UpdateXmlDefinition> defList = provider.GetDefinitions();

                if (defCodeInfoList != null)
                {
                    foreach (UpdateXmlDefinition updateXmlDefinition in defList)
                    {
                        string location = updateXmlDefinition.Location;
                        defCodeInfoList = provider.GetDefinitionCodesInfo(location, updateXmlDefinition.ProductName, defCodeInfoList);
                    }
                }
            }
            catch (ErrorException xmlEx)
            {
                if (xmlEx.ErrorNumber == (int)ModelErrors.IOExceptionOccurred ||
                    xmlEx.ErrorNumber == (int)ModelErrors.ProductXMLDownloadFailed)
                {
                    Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("UpdateProvider.ProductUpdate"));
                    Logger.DefaultInstance.TryLog(null, xmlEx.ToString());
                }
            }

            return defCodeInfoList;
        }

        /// <summary>
        /// Depends on GetAvailableUpdates having registered the update's product; otherwise it
        /// throws ArgumentException.
        /// </summary>
        public static bool UpdateApplies(Update update)
        {
            Product updateProduct = GetProduct(update.ProductId);
            if (updateProduct == null)
            {
                throw new ArgumentException("No product found");
            }
            return updateProduct.UpdateApplies(update);
        }

        /// <summary>
        /// Starts from the default URL. If the settings folder holds the definition-location file,
        /// its whole text is passed through Cryption.Crypt with the seed, and the result replaces
        /// the default and is logged.
        /// </summary>
        public static string GetUpdateDefinitionsUrl()
        {
            string updateDefUrl = defaultDefinitionsUrl;
            string updateURLEncFile = Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.UpdatesDefinitionLocation);

            if (File.Exists(updateURLEncFile))
            {
                using (StreamReader urlEncoded = File.OpenText(updateURLEncFile))
                {
                    updateDefUrl = Cryption.Crypt(urlEncoded.ReadToEnd(), UpdateManagerConstants.SeedValue);
                    Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("UpdateProvider.UpdateInformation") + updateURLEncFile + LogMessages.GetLogMessage("UpdateProvider.ReceivedUpdateDefinitionUrl") + updateDefUrl);
                }
            }

            return updateDefUrl;
        }

        /// <summary>
        /// Gets the UpdateProvider based on the choice of the user via update sources.
        /// </summary>
        /// <param name="request">Request for updates.</param>
        /// <returns>UpdateProvider object.</returns>
        private static UpdateProvider GetProvider(UpdateRequest request)
        {
            UpdateProvider returnProvider = null;

            switch (request.UpdateLocation)
            {
                case UpdateLocation.Internet:
                    returnProvider = new InternetUpdateProvider(request);
                    break;
                case UpdateLocation.CD:
                    returnProvider = new CdUpdateProvider(request);
                    break;
                case UpdateLocation.Other:

                    // A path starting with two backslashes is treated as a network share. Any
                    // other path is checked by the drive type of its root, so a mapped network
                    // drive also gets NetworkUpdateProvider and everything else is treated as
                    // local.
                    if (request.UpdatesPath.StartsWith(@"\\", StringComparison.CurrentCulture))
                    {
                        returnProvider = new NetworkUpdateProvider(request);
                    }
                    else
                    {
                        DirectoryInfo directoryInfo = new DirectoryInfo(request.UpdatesPath);
                        DriveInfo driveInfo = new DriveInfo(directoryInfo.Root.FullName);
                        if (DriveType.Network == driveInfo.DriveType)
                        {
                            returnProvider = new NetworkUpdateProvider(request);
                        }
                        else
                        {
                            returnProvider = new LocalMachineUpdateProvider(request);
                        }
                    }
                    break;
                default:
                    throw new ArgumentException("UpdateProvider.UpdateLocation");
            }

            return returnProvider;
        }

        /// <summary>
        /// UpdateManager takes precedence over INSITE when both flags are set. A definition with
        /// neither flag becomes a GenericProduct built from the definition itself.
        /// </summary>
        private static List<Product> CreateProd(ProductXmlDefinition productDefinition)
        {
            List<Product> products = new List<Product>();
            if ((productDefinition.Products & ProductTypes.UpdateManager) != 0)
            {
                products.Add(new UpdateManagerProduct(productDefinition.ShowHistory));
            }
            else if ((productDefinition.Products & ProductTypes.INSITE) != 0)
            {
                products.Add(new INSITEProduct(productDefinition.ShowHistory));
            }
            else
            {
                products.Add(new GenericProduct(productDefinition));
            }
            return products;
        }

        /// <summary>
        /// The first product registered for an id wins. Null or empty ids and repeated ids are
        /// ignored.
        /// </summary>
        private static void AddProdToDict(string defProductId, Product product)
        {
            lock (syncProductList)
            {
                if (!string.IsNullOrEmpty(defProductId) && !dictProducts.ContainsKey(defProductId))
                {
                    dictProducts.Add(defProductId, product);
                }
            }
        }

        /// <summary>
        /// Returns null for a null, empty or unregistered id instead of throwing.
        /// </summary>
        private static Product GetProduct(string productId)
        {
            Product prod = null;

            lock (syncProductList)
            {
                if (!string.IsNullOrEmpty(productId) && dictProducts.ContainsKey(productId))
                {
                    prod = dictProducts[productId];
                }
            }
            return prod;
        }

        /// <summary>
        /// Keeps updates of the given product type whose fresh-install support is the opposite of
        /// the installed state. For example, with the product installed, an update with
        /// IsFreshInstallationSupported false passes, because false != true. Push filtering is
        /// applied afterwards.
        /// </summary>
        private static List<Update> GetFilteredUpdate(List<Update> updates, bool pushCheck, ProductTypes productType, bool isInstalled)
        {
            List<Update> tmpUpdates = new List<Update>();
            List<Update> returnUpdates = new List<Update>();

            foreach (Update tmpUpdate in updates)
            {
                if (tmpUpdate.Product == productType && tmpUpdate.IsFreshInstallationSupported != isInstalled)
                {
                    // Fresh-install updates for an uninstalled product pass only for the JoinTool
                    // or ModifyMachine ids, or for NewMachine or IN_ServiceAdapterTool when INSITE
                    // is installed.
                    if (tmpUpdate.IsFreshInstallationSupported)
                    {
                        using (Product insiteObj = new INSITEProduct())
                        {
                            if ((UpdateManagerConstants.JoinTool == tmpUpdate.ProductId) ||
                                (UpdateManagerConstants.ModifyMachine == tmpUpdate.ProductId) ||
                                ((UpdateManagerConstants.NewMachine == tmpUpdate.ProductId || UpdateManagerConstants.IN_ServiceAdapterTool == tmpUpdate.ProductId) && insiteObj.IsInstalled()))
                            {
                                tmpUpdates.Add(tmpUpdate);
                            }
                        }
                    }
                    else
                    {
                        tmpUpdates.Add(tmpUpdate);
                    }
                }
            }
            foreach (Update tmpUpdate in tmpUpdates)
            {
                // A push request keeps only push updates whose active date is today or earlier;
                // the time of day is ignored. A normal request keeps non-push updates and push
                // updates that are not marked PushOnly.
                if (pushCheck)
                {
                    if (tmpUpdate.PushUpdate)
                    {
                        //Add only if its time has arrived
                        if (tmpUpdate.PushInformation.ActiveDate.Date <= DateTime.Now.Date)
                        {
                            returnUpdates.Add(tmpUpdate);
                        }
                    }
                }
                else if (!tmpUpdate.PushUpdate || !tmpUpdate.PushInformation.PushOnly)
                {
                    returnUpdates.Add(tmpUpdate);
                }
            }
            return returnUpdates;
        }

        /// <summary>
        /// Links each update to the updates named in its PrerequisitesId list and returns a new
        /// list without the updates marked IsPrerequisite. The Update objects in the input are
        /// changed in place. A null input returns null.
        /// </summary>
        public static List<Update> ProcessPrerequisiteUpdates(List<Update> updatesToProcess)
        {
            List<Update> allUpdates = new List<Update>();

            if (updatesToProcess != null)
            {
                allUpdates = updatesToProcess;

                foreach (Update update in allUpdates)
                {
                    List<string> preReqIds = update.PrerequisitesId;
                    List<string> preReqVersions = update.PrerequisitesVersion;

                    for (int index = 0; index < preReqIds.Count; index++)
                    {
                        string preReqId = preReqIds[index];
                        string preReqVer = preReqVersions[index];
                        foreach (Update parentUpdate in allUpdates)
                        {
                            // Every other update with a matching id is linked, so duplicate ids
                            // link more than one update. Each time, the update's UpdateVersion is
                            // overwritten with the version this dependent asks for.
                            if (parentUpdate != update && parentUpdate.UpdateId == preReqId)
                            {
                                if (update.Prerequisites == null)
                                {
                                    update.Prerequisites = new List<Update>();
                                }

                                if (preReqVer != null)
                                {
                                    parentUpdate.UpdateVersion = preReqVer;
                                }
                                else
                                {
                                    parentUpdate.UpdateVersion = "1.0.0.0";
                                }

                                update.Prerequisites.Add(parentUpdate);
                            }
                        }
                    }

                }

                // Removal works on a copy because removing from allUpdates would break the foreach
                // over it.
                List<Update> availableUpdates = new List<Update>(allUpdates);

                foreach (Update update in allUpdates)
                {
                    if (update.IsPrerequisite)
                    {
                        availableUpdates.Remove(update);

                        // Stops early once the copy is empty, since there is nothing left to
                        // remove.
                        if (availableUpdates.Count == 0)
                        {
                            break;
                        }
                    }
                }

                return availableUpdates;
            }

            return null;
        }

        /// <summary>
        /// Fills in file names and UpdateLocation for each update and its direct prerequisites,
        /// then recurses into the child updates of any ParentUpdate. It expects Prerequisites to be
        /// non-null on every update it gets.
        /// </summary>
        private static void SetupUpdates(UpdateLocation updateLocation, UpdateProvider provider, List<Update> updates, UpdateXmlDefinition definition)
        {
            foreach (Update update in updates)
            {
                PopulateUpdate(provider, update, definition);
                update.UpdateLocation = updateLocation;
                if (0 != update.Prerequisites.Count)
                {
                    foreach (Update subDependencies in update.Prerequisites)
                    {
                        PopulateUpdate(provider, subDependencies, definition);
                        subDependencies.UpdateLocation = updateLocation;
                    }
                }

                ParentUpdate parentUpdate = update as ParentUpdate;
                if (parentUpdate != null)
                {
                    SetupUpdates(updateLocation, provider, parentUpdate.ChildUpdates, definition);
                }
            }
        }

        private static void PopulateUpdate(UpdateProvider provider, Update update, UpdateXmlDefinition definition)
        {
            foreach (FileInformation fileInfo in update.Files)
            {
                // Keeps only the text after the last slash or backslash, then strips every "%20".
                // For example, "a/b/My%20File.exe" becomes "MyFile.exe".
                string filePath = fileInfo.Location.Remove(0, fileInfo.Location.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
                filePath = Regex.Replace(filePath, "%20", string.Empty);
                fileInfo.FileName = filePath;
            }

            // Runs after the file names are set, so the provider sees the local names.
            provider.ProcessUpdate(update, definition);
        }

        /// <summary>
        /// Keeps an update only when it and all of its direct prerequisites are OS compatible.
        /// Deeper prerequisites are not checked. Null input gives an empty list.
        /// </summary>
        public static List<Update> collectOSCompatibleUpdates(List<Update> listUpdates)
        {
            List<Update> tempUpdateCollection = new List<Update>();

            if (listUpdates != null)
            {
                foreach (Update tempUpdate in listUpdates)
                {
                    if (tempUpdate.IsOSCompatible)
                    {
                        bool osCompatibleFlag = true;

                        if (tempUpdate.Prerequisites != null)
                        {
                            foreach (Update preReqUpdate in tempUpdate.Prerequisites)
                            {
                                if (!preReqUpdate.IsOSCompatible)
                                {
                                    Logger.DefaultInstance.TryLog(null, preReqUpdate.Name + LogMessages.GetLogMessage("DownloadManager.isOSCompatible"));
                                    Logger.DefaultInstance.TryLog(null, tempUpdate.Name + LogMessages.GetLogMessage("DownloadManager.isOSCompatible"));
                                    osCompatibleFlag = false;
                                    break;
                                }
                                else
                                {
                                    Logger.DefaultInstance.TryLog(null, preReqUpdate.Name + LogMessages.GetLogMessage("DownloadManager.isOSCompatibleElse"));
                                }
                            }
                        }

                        if (osCompatibleFlag)
                        {
                            Logger.DefaultInstance.TryLog(null, tempUpdate.Name + LogMessages.GetLogMessage("DownloadManager.isOSCompatibleElse"));

                            tempUpdateCollection.Add(tempUpdate);
                        }
                    }
                    else
                    {
                        Logger.DefaultInstance.TryLog(null, tempUpdate.Name + LogMessages.GetLogMessage("DownloadManager.isOSCompatible"));
                    }
                }
            }

            return tempUpdateCollection;
        }

        /// <summary>
        /// Flattens the selected updates and their prerequisites into an install list with
        /// prerequisites ahead of the updates that need them. If any entry needs a restart, the
        /// list is cut down to the first such entry alone, so it installs by itself.
        /// </summary>
        public static List<Update> AddPrerequisites(List<Update> selectedUpdates)
        {
            List<Update> allUpdates = new List<Update>();

            if (selectedUpdates != null)
            {
                foreach (Update update in selectedUpdates)
                {
                    AddPrerequisitesRecursively(update, ref allUpdates);
                }

                foreach (Update update in allUpdates)
                {
                    if (update.RestartRequired)
                    {
                        allUpdates.Clear();
                        allUpdates.Add(update);
                        break;
                    }
                }
            }            

            return allUpdates;
        }

        /// <summary>
        /// Walks the prerequisite tree depth-first without duplicates. Leaf prerequisites are added
        /// as they are met, and a prerequisite with its own prerequisites is added after them by
        /// the recursive call. The update itself is added last. Passing null does nothing.
        /// </summary>
        public static void AddPrerequisitesRecursively(Update prerequisiteUpdate, ref List<Update> allUpdates)
        {
            if (prerequisiteUpdate != null)
            {
                foreach (Update update in prerequisiteUpdate.Prerequisites)
                {
                    if (update.Prerequisites.Count > 0)
                    {
                        AddPrerequisitesRecursively(update, ref allUpdates);
                    }
                    else
                    {
                        if (!allUpdates.Contains(update))
                        {
                            allUpdates.Add(update);
                        }
                    }
                }

                if (!allUpdates.Contains(prerequisiteUpdate))
                {
                    allUpdates.Add(prerequisiteUpdate);
                }
            }            
        }

    }
}
