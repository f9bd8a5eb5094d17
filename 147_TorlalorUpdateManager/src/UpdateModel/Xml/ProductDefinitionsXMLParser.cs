/*
 * Reads two XML sources to decide which product entries the updater should check. An optional
 * ProductDefinition.xml in the settings folder supplies the accepted definition codes and a flag,
 * and the supplied XML string holds the ProductDefinition elements. GetProductDefinitions reads
 * the settings first, then hands each ProductDefinition element to
 * CheckIfProductDefinitionIsValid, which filters it by code and expiry. Accepted elements pass
 * through GetProductRegInfo, GetProductRegistrationInformation and the registry helpers, each
 * reading a subtree of the element above it and adding results to one list passed down the chain.
 * GetDefinitonCodeInfo separately looks up one code's expiry date and status in the same kind of
 * XML.
 */
#pragma warning disable 1591

namespace Torlalor.UpdateManager.UpdateModel.Xml
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Security.Cryptography;
    using System.Xml;
    using Torlalor.UpdateManager.Utilities;
    using Timer = System.Threading.Timer;

    /// <summary>
    ///     Parses the product definitions XML.
    /// </summary>
    internal static class ProductDefinitionsXMLParser
    {
        #region Methods

        /// <summary>
        /// Searches XML product definition file for all active product definitions.
        /// </summary>
        /// <param name="xmlFileContents">XML file contents.</param>
        /// <returns>a list of products to decode</returns>
        internal static List<ProductXmlDefinition> GetProductDefinitions(string xmlFileContents)
        {
            // The list is filled inside CheckIfProductDefinitionIsValid and its callees; nothing
            // is added to it directly in this method.
            List<ProductXmlDefinition> outlist = new List<ProductXmlDefinition>();
            // When the settings file is absent, both defaults stay as they are, so only
            // ProductDefinition elements without a DefID pass the filter.
            string currentDefID = string.Empty;
            bool readUserDefinedDefinition = false;
            Logger.DefaultInstance.TryLog(typeof(ProductDefinitionsXMLParser), LogMessages.GetLogMessage("xml-log13"));

            string pdPath = System.IO.Path.Combine(UpdateManagerConstants.SettingsFolder, "ProductDefinition.xml");
            if(File.Exists(pdPath))
            {
                using(XmlReader reader = XmlReader.Create(pdPath))
                {
                    while(reader.Read())
                    {
                        switch(reader.NodeType)
                        {
                            case XmlNodeType.Element:

                                if (reader.Name == "CurrentDefID")
                                {
                                    // The text is kept as read; IsCurrentDefinition later splits
                                    // it on commas, so it can list several codes such as "A,B".
                                    currentDefID = reader.ReadString();
                                    break;
                                }
                                // Convert.ToBoolean throws a FormatException for text other than
                                // true or false (any case), including empty text, and nothing here
                                // catches it. A later false value does not clear a true set by an
                                // earlier element.
                                if (reader.Name == "ReadUserDefinedDefinition" && Convert.ToBoolean(reader.ReadString(), CultureInfo.InvariantCulture))
                                {
                                    readUserDefinedDefinition = true;
                                    break;
                                }

                                break;
                        }
                    }
                }
            }

            // With XmlResolver set to null, external resources referenced by the supplied document
            // are not resolved.
            using(StringReader contentReader = new StringReader(xmlFileContents))
            {
                XmlTextReader reader = new XmlTextReader(contentReader);
                reader.XmlResolver = null;
                while(reader.Read())
                {
                    switch(reader.NodeType)
                    {
                        case XmlNodeType.Element:

                            if (reader.Name == "ProductDefinition")
                            {
                                // The reader is still on the ProductDefinition start tag, so the
                                // call can read its attributes and then parse only this element's
                                // subtree.
                                CheckIfProductDefinitionIsValid(outlist, readUserDefinedDefinition, currentDefID, reader);
                            }

                            break;
                    }
                }
            }

            return outlist;
        }

        /// <summary>
        /// Scans every ProductDefinition element that has attributes, passes its DefID through
        /// Cryption.Crypt and compares the result with defCode. On a match it sets outExpiryDate to
        /// the raw ExpirationDate text (left empty when absent) and sets status to expired or
        /// active. Scanning continues, so a later matching element overwrites both outputs. Returns
        /// whether any element matched; with no match both outputs stay empty.
        /// </summary>
        internal static bool GetDefinitonCodeInfo(string xmlFileContents, string defCode, out string outExpiryDate, out string status)
        {
            bool found = false;
            outExpiryDate = string.Empty;
            status = string.Empty;
            using(StringReader contentReader = new StringReader(xmlFileContents))
            {
                XmlTextReader reader = new XmlTextReader(contentReader);
                reader.XmlResolver = null;
                while(reader.Read())
                {
                    switch(reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            if(reader.Name == "ProductDefinition" && reader.HasAttributes)
                            {
                                string code = string.Empty;
                                string expire = reader.GetAttribute("DefID");
                                if(!string.IsNullOrEmpty(expire))
                                {
                                    code = Cryption.Crypt(expire, 15);
                                }

                                if(code == defCode)
                                {
                                    found = true;
                                    string refreshDate = reader.GetAttribute("ExpirationDate");

                                    DateTime expireDate = DateTime.MaxValue;
                                    if(!string.IsNullOrEmpty(refreshDate))
                                    {
                                        outExpiryDate = refreshDate;
                                        // Parsed with the invariant culture; text that is not a
                                        // valid date throws a FormatException out of the method.
                                        expireDate = DateTime.Parse(refreshDate, CultureInfo.InvariantCulture);
                                    }
                                    else
                                    {
                                        expireDate = DateTime.MaxValue;
                                    }

                                    // Only dates before today count as expired, so a definition is
                                    // still active on its ExpirationDate day and expires from the
                                    // next day.
                                    if(DateTime.Today > expireDate)
                                    {
                                        status = UpdateManagerConstants.DefCodeStatusAsExpired;
                                        Logger.DefaultInstance.TryLog(typeof(ProductDefinitionsXMLParser), LogMessages.GetLogMessage("xml-log14") + defCode + LogMessages.GetLogMessage("xml-log15"));
                                    }
                                    else
                                    {
                                        status = UpdateManagerConstants.DefCodeStatusAsActive;
                                    }
                                }
                            }

                            break;
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Decides whether the ProductDefinition element under the reader is read. An element with
        /// no attributes, or with a missing or empty DefID, is always read. An element with a DefID
        /// is read only if its Cryption.Crypt result is in the CurrentDefID list,
        /// ReadUserDefinedDefinition was true, and it has not expired. An accepted element's
        /// subtree is parsed into the list, and the return value reports the decision.
        /// </summary>
        private static bool CheckIfProductDefinitionIsValid(List<ProductXmlDefinition> productDefinitionList, bool readUserDefinedDefinition, string currentDefinitionId, XmlTextReader reader)
        {
            bool readdefinition = false;
            string expire = string.Empty;
            if(reader.HasAttributes)
            {
                // GetAttribute returns null when DefID is absent; the IsNullOrEmpty check below
                // treats that the same as an empty value.
                expire = reader.GetAttribute("DefID");
            }
            else
            {
                readdefinition = true;
            }

            if(!string.IsNullOrEmpty(expire))
            {
                string nonDefaultCode = Cryption.Crypt(expire, 15);
                if(IsCurrentDefinition(nonDefaultCode, currentDefinitionId))
                {
                    // A listed code alone is not enough: without the settings flag the else branch
                    // rejects the element.
                    if(readUserDefinedDefinition)
                    {
                        string refreshDate = reader.GetAttribute("ExpirationDate");

                        DateTime expireDate = DateTime.MaxValue;
                        // Unlike GetDefinitonCodeInfo, only a missing attribute means no expiry
                        // here; an empty ExpirationDate goes to DateTime.Parse and throws.
                        if(refreshDate != null)
                        {
                            expireDate = DateTime.Parse(refreshDate, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            expireDate = DateTime.MaxValue;
                        }

                       // Same rule as GetDefinitonCodeInfo: the element is rejected only from the
                       // day after its ExpirationDate.
                       if(DateTime.Today > expireDate)
                        {
                            Logger.DefaultInstance.TryLog(typeof(ProductDefinitionsXMLParser), LogMessages.GetLogMessage("xml-log14") + currentDefinitionId + LogMessages.GetLogMessage("xml-log15"));
                            readdefinition = false;
                        }
                        else
                        {
                            readdefinition = true;
                        }
                    }
                    else
                    {
                        readdefinition = false;
                    }
                }
                else
                {
                    readdefinition = false;
                }
            }
            else
            {
                readdefinition = true;
            }

            if(readdefinition)
            {
                Logger.DefaultInstance.TryLog(typeof(UpdateDefinitionsXmlParser), LogMessages.GetLogMessage("xml-log16"));
                // ReadSubtree limits the nested parsing to this element and its descendants.
                GetProductRegInfo(productDefinitionList, reader.ReadSubtree());
            }

            return readdefinition;
        }

        /// <summary>
        /// Returns true when DefinitionId exactly equals one of the comma-separated entries of
        /// currentDefinitionId. The comparison is ordinal and case-sensitive and entries are not
        /// trimmed. For example, "B" matches "A,B" but not "A, B". Either argument being empty
        /// gives false.
        /// </summary>
        private static bool IsCurrentDefinition(string DefinitionId, string currentDefinitionId)
        {
            bool idfound = false;
            if(!string.IsNullOrEmpty(currentDefinitionId) && !string.IsNullOrEmpty(DefinitionId))
            {
                string[] defCodes = currentDefinitionId.Split(new char[] { ',' });

                foreach (string code in defCodes)
                {
                    if (DefinitionId == code)
                    {
                        idfound = true;
                        break;
                    }
                }
            }
            return idfound;
        }

        /// <summary>
        /// Walks a ProductDefinition subtree and, for each CheckFor element, works out the product
        /// type and appends that element's language entries to the shared list.
        /// </summary>
        private static void GetProductRegInfo(List<ProductXmlDefinition> productRegInfoList, XmlReader readerSubTree)
        {
            while(readerSubTree.Read())
            {
                switch(readerSubTree.NodeType)
                {
                    case XmlNodeType.Element:

                        if (readerSubTree.Name == "CheckFor")
                        {
                            string outProduct = readerSubTree.GetAttribute("ProductName");
                            string outProdId = readerSubTree.GetAttribute("ProductID");
                            ProductTypes productID;
                            // Only the two known ProductIDs map to a named ProductTypes value;
                            // every other ID becomes GenericProduct.
                            if(UpdateManagerConstants.INSITEProductID != outProdId && UpdateManagerConstants.UpdateManagerProductID != outProdId)
                            {
                                productID = ProductTypes.GenericProduct;
                            }
                            else
                            {
                                // For the two known IDs, ProductName must be a ProductTypes member
                                // name (case-sensitive here) or numeric text, otherwise Enum.Parse
                                // throws.
                                productID = (ProductTypes)System.Enum.Parse(typeof(ProductTypes), outProduct);
                            }

                            productRegInfoList.AddRange(GetProductRegistrationInformation(outProduct, outProdId, productID, readerSubTree.ReadSubtree()));
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Builds one ProductXmlDefinition per SpecificLanguage child of a CheckFor element, all
        /// carrying the same product name, ID and type. Registry and running-program settings are
        /// collected into verInfo during the walk. ShowHistory values are collected into a
        /// dictionary and copied onto the entries after the walk.
        /// </summary>
        private static List<ProductXmlDefinition> GetProductRegistrationInformation(string outProduct, string outProdId, ProductTypes productId, XmlReader readerSubTree)
        {
            List<ProductXmlDefinition> outlist = new List<ProductXmlDefinition>();
            List<ProductXmlDefinition> helperList = new List<ProductXmlDefinition>();
            InstalledVersionsInFormation verInfo = new InstalledVersionsInFormation();
            Dictionary<string, bool> productHistoryInfo = new Dictionary<string, bool>();
            while(readerSubTree.Read())
            {
                if(readerSubTree.NodeType == XmlNodeType.Element)
                {
                    if(readerSubTree.Name == "SpecificLanguage")
                    {
                        ProductXmlDefinition outParam = new ProductXmlDefinition();

                        outParam.Products = productId;
                        outParam.ProductName = outProduct;
                        outParam.ProductID = outProdId;

                        string language = readerSubTree.GetAttribute("Language");
                        string showError = readerSubTree.GetAttribute("ShowError");
                        // ReadString returns the element's text, which becomes the entry's
                        // Location.
                        string location = readerSubTree.ReadString();
                        // bool.Parse throws if ShowError is missing or is not "true" or "false",
                        // which stops the whole parse.
                        outParam.ShowError = bool.Parse(showError);
                        outParam.Language = language;
                        outParam.Location = location;
                        outParam.InstalledVerInformation = verInfo;
                        helperList.Add(outParam);
                    }
                    else if(readerSubTree.Name == "ShowHistory")
                    {
                        // ShowHistory is attached to the most recently read language entry and
                        // keyed by ProductID. It throws if it appears before any SpecificLanguage,
                        // and a later one in the same CheckFor element replaces an earlier value.
                        ProductXmlDefinition prodInfo = helperList[helperList.Count - 1];
                        bool parsedResult = false;
                        string showHistoryResult =  readerSubTree.ReadString();
                        // Empty ShowHistory text counts as false; any other text must parse as a
                        // boolean or bool.Parse throws.
                        if(string.IsNullOrEmpty(showHistoryResult))
                        {
                            parsedResult = false;
                        }
                        else
                        {
                            parsedResult = bool.Parse(showHistoryResult);
                        }
                        productHistoryInfo[prodInfo.ProductID] = parsedResult;
                    }
                    else if(readerSubTree.Name == "CheckRegistryPath")
                    {
                        // A later CheckRegistryPath element replaces the registry information read
                        // from an earlier one.
                        verInfo.productRegInfo = GetProductRegistryInformation(readerSubTree.ReadSubtree());
                    }
                    else if(readerSubTree.Name == "ProgramRunningIdentifier")
                    {
                        string results = readerSubTree.ReadString();
                        string[] temp = results.Split(new char[] { ',' });
                        // The text is split on commas without trimming, so "a.exe,b.exe" gives two
                        // identifiers. Empty text leaves ProgramRunningIdentifier as it was.
                        if(!string.IsNullOrEmpty(results))
                        {
                            verInfo.ProgramRunningIdentifier = new List<string>();
                            foreach(string s in temp)
                            {
                                verInfo.ProgramRunningIdentifier.Add(s);
                            }
                        }
                    }
                }
            }

            foreach(ProductXmlDefinition defns in helperList)
            {
                ProductXmlDefinition outDefns = defns;
                // Each entry is given verInfo again after the walk, so registry and
                // running-program settings from anywhere in the CheckFor apply to every language
                // entry, whichever order the children come in.
                outDefns.InstalledVerInformation = verInfo;
                foreach(KeyValuePair<string, bool> kvp in productHistoryInfo)
                {
                    // Every entry here carries the same ProductID, so the single ShowHistory
                    // value, if any, goes onto all language entries. Without a ShowHistory
                    // element, the property is not assigned.
                    if(kvp.Key.Equals(outDefns.ProductID))
                    {
                        outDefns.ShowHistory = kvp.Value;
                    }
                }

                outlist.Add(outDefns);
            }

            return outlist;
        }

        /// <summary>
        /// Fills a ProductRegInformation from the children of a CheckRegistryPath element. Names
        /// not listed are ignored, and a repeated name overwrites the earlier value.
        /// </summary>
        private static ProductRegInformation GetProductRegistryInformation(XmlReader rs)
        {
            ProductRegInformation currentRegInfo = new ProductRegInformation();

            while(rs.Read())
            {
                switch(rs.NodeType)
                {
                    case XmlNodeType.Element:

                        switch(rs.Name)
                        {
                            case "ProductRegistryPath":
                                currentRegInfo.productRegistryPath = GetProductRegistry(rs.ReadSubtree());
                                break;
                            case "ProductPathKeyName":
                                currentRegInfo.ProductPathKeyName = rs.ReadString();
                                break;
                            case "RegistryExtension":
                                currentRegInfo.RegistryExtension = GetRegistryExtension(rs.ReadSubtree());
                                break;
                            case "ExecutableName":
                                currentRegInfo.ExecutableName = rs.ReadString();
                                break;
                            case "ProductVersionDetection":
                                // The text must be an integer, which is cast directly to
                                // CheckType; non-numeric text throws. ReadElementContentAsInt also
                                // moves the reader past the element.
                                currentRegInfo.ProductVersionDetection = (CheckType)rs.ReadElementContentAsInt();
                                break;
                            case "EnvironmentVariable":
                                // Same integer rule as ProductVersionDetection, cast to
                                // SpecialFolders.
                                currentRegInfo.EnvironmentVariable = (SpecialFolders)rs.ReadElementContentAsInt();
                                break;
                            case "RelativeFilePath":
                                currentRegInfo.RelativeFilePath = rs.ReadString();
                                break;
                        }

                        break;
                }
            }

            return currentRegInfo;
        }

        /// <summary>
        /// Collects the text of each RegistryPath element in document order; the list is empty when
        /// there are none.
        /// </summary>
        private static List<string> GetProductRegistry(XmlReader pr)
        {
            List<string> rList = new List<string>();
            while(pr.Read())
            {
                switch(pr.NodeType)
                {
                    case XmlNodeType.Element:
                        switch(pr.Name)
                        {
                            case "RegistryPath":
                                rList.Add(pr.ReadString());
                                break;
                        }

                        break;
                }
            }

            return rList;
        }

        /// <summary>
        /// Same pattern as GetProductRegistry, collecting Extension elements instead.
        /// </summary>
        private static List<string> GetRegistryExtension(XmlReader re)
        {
            List<string> rList = new List<string>();
            while(re.Read())
            {
                switch(re.NodeType)
                {
                    case XmlNodeType.Element:
                        switch(re.Name)
                        {
                            case "Extension":
                                rList.Add(re.ReadString());
                                break;
                        }

                        break;
                }
            }

            return rList;
        }

        #endregion
    }
}
