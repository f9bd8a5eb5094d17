/*
 * Parses update definitions XML to choose which UpdateDefinition block applies to the running
 * Update Manager, then reads that block's per-product download entries, push frequency and
 * message. GetUpdateDefinitions first calls FindHighestUMVersion, which keeps the highest Location
 * across all UpdateDefinition elements in static state. IsHighestUMVersion then accepts a block
 * whose Location equals that value, starts with "0", or matches the executing assembly's version
 * part by part. The first accepted block is read through GetUpdateInformation and
 * GetUpdateInformationFromParameters, and scanning stops there. PushFrequency and Message are
 * static and are not reset by these methods, so their values carry over between calls.
 */
#pragma warning disable 1591

namespace Torlalor.UpdateManager.UpdateModel.Xml
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Xml;
    using Torlalor.UpdateManager.Utilities;

    /// <summary>
    ///     Parses the update definitions XML.
    /// </summary>
    /// <remarks>
    ///     Holds general information for the update definitions. Such as the highest version, currentupdateDefinationMessage and
    ///     the pushFrequency.
    /// </remarks>
    internal static class UpdateDefinitionsXmlParser
    {
        #region Class Members

        /// <summary>
        /// Defines that the push frequency a limit of 30 days
        /// </summary>
        private static readonly TimeSpan UpdateDefinitionsPushFrequencyLimitRange = TimeSpan.FromDays(30);

        /// <summary>
        /// Highest Update Manager version.
        /// </summary>
        private static string highestUMVersion = string.Empty;

        /// <summary>
        /// Holds the current update definition message
        /// </summary>
        private static string currentUpdateDefinationMessage = string.Empty;

        /// <summary>
        /// holds the push frequency for the push messages
        /// </summary>
        private static TimeSpan pushFrequency = UpdateManagerConstants.UndefinedPushFrequency;

        #endregion

        #region Properties

        /// <summary> Gets the current application update messageccc. </summary>
        internal static string Message
        {
            get
            {
                return currentUpdateDefinationMessage;
            }

            private set
            {
                currentUpdateDefinationMessage = value;
            }
        }

        /// <summary> Gets or sets the push frequency. </summary>
        public static TimeSpan PushFrequency
        {
            get
            {
                return pushFrequency;
            }

            // The setter is public, so code outside this class can replace the parsed value.
            set
            {
                pushFrequency = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Scans update definition file to find highest Update Manager.
        /// </summary>
        /// <param name="xmlFileContents">XML file.</param>
        internal static void FindHighestUMVersion(string xmlFileContents)
        {
            // Reset here so that each call ranks only the Location values in this document.
            highestUMVersion = string.Empty;

            using(StringReader contentReader = new StringReader(xmlFileContents))
            {
                using(XmlTextReader reader = new XmlTextReader(contentReader))
                {
                    reader.XmlResolver = null;
                    while(reader.Read())
                    {
                        switch(reader.NodeType)
                        {
                            case XmlNodeType.Element:

                                if (reader.Name == "UpdateDefinition")
                                {
                                    // Location must be present: a missing attribute makes the
                                    // Split below throw.
                                    string outLocation = reader.GetAttribute("Location");
                                    // Parts are compared as numbers (each padded with zeros to the
                                    // other's length), so "10" ranks above "9". The loop runs over
                                    // the new version's parts and indexes the old version's parts by
                                    // the same position, stopping at the end of the shorter of the two.
                                    string[] newVersion = outLocation.Split(new char[] { '.' });
                                    string[] oldVersion = highestUMVersion.Split(new char[] { '.' });
                                    // The first UpdateDefinition seeds the stored value, and no
                                    // comparison is made for it.
                                    if(highestUMVersion.Length == 0)
                                    {
                                        highestUMVersion = outLocation;
                                        break;
                                    }

                                    // Example: stored "2.1" and new "2.10". Part 0 is equal, and
                                    // part 1 compares "10" with "01" after padding, which is
                                    // greater, so "2.10" becomes the highest. If the new version
                                    // only extends the stored one, for example "2.1.5" against
                                    // "2.1", no compared part differs and the stored value stays.
                                    for(int i = 0; i < newVersion.Length && i < oldVersion.Length; i++)
                                    {
                                        if(oldVersion[i] == newVersion[i])
                                        {
                                            continue;
                                        }

                                        // A differing "0" part always counts as higher and
                                        // replaces the stored version. Otherwise the first
                                        // differing part decides: the new location wins only if
                                        // its number is above the old one.
                                        if(newVersion[i] != "0" && string.Compare(newVersion[i].PadLeft(oldVersion[i].Length, '0'), oldVersion[i].PadLeft(newVersion[i].Length, '0')) <= 0)
                                        {
                                            break;
                                        }

                                        highestUMVersion = outLocation;
                                        break;
                                    }
                                }

                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches XML update definition file for all active update definitions.
        /// </summary>
        /// <param name="xmlFileContents">XML file.</param>
        /// <returns>Current update definitions.</returns>
        internal static List<UpdateXmlDefinition> GetUpdateDefinitions(string xmlFileContents)
        {
            // Once a block is accepted the scan stops, so later UpdateDefinition elements are
            // ignored even if they also qualify.
            bool definitionsFound = false;
            // Must run first, because IsHighestUMVersion compares each Location with the value
            // this call stores.
            FindHighestUMVersion(xmlFileContents);
            List<UpdateXmlDefinition> outlist = new List<UpdateXmlDefinition>();

            using(StringReader reader = new StringReader(xmlFileContents))
            {
                using(XmlTextReader xmlReader = new XmlTextReader(reader))
                {
                    xmlReader.XmlResolver = null;
                    while(xmlReader.Read())
                    {
                        switch(xmlReader.NodeType)
                        {
                            case XmlNodeType.Element:

                                if (xmlReader.Name == "UpdateDefinition")
                                {
                                    definitionsFound = CheckIfCurrentUpdateDefinition(outlist, xmlReader);
                                }

                                break;
                        }

                        if(definitionsFound)
                        {
                            break;
                        }
                    }
                }
            }

            return outlist;
        }

        /// <summary>
        /// Accepts the UpdateDefinition under the reader when IsHighestUMVersion approves its
        /// Location. It then parses that element's subtree into outDefinitions and returns true.
        /// </summary>
        private static bool CheckIfCurrentUpdateDefinition(List<UpdateXmlDefinition> outDefinitions, XmlTextReader reader)
        {
            bool retval = false;
            if(IsHighestUMVersion(reader.GetAttribute("Location")))
            {
                retval = true;
                Logger.DefaultInstance.TryLog(typeof(UpdateDefinitionsXmlParser), LogMessages.GetLogMessage("xml-log1"));
                // The subtree reader's first element is this same UpdateDefinition, which is how
                // GetUpdateInformation reaches its PushFrequency attribute.
                GetUpdateInformation(outDefinitions, reader.ReadSubtree());
            }

            return retval;
        }

        /// <summary>
        /// Reads an accepted UpdateDefinition block: the block's own PushFrequency, each CheckFor
        /// product's language entries, and the update message text.
        /// </summary>
        private static void GetUpdateInformation(List<UpdateXmlDefinition> outParameters, XmlReader reader)
        {
            while(reader.Read())
            {
                switch(reader.NodeType)
                {
                    case XmlNodeType.Element:

                        if (reader.Name == "UpdateDefinition")
                        {
                            string pushFrequencyValue = reader.GetAttribute("PushFrequency");
                            if(pushFrequencyValue != null)
                            {
                                try
                                {
                                    // The attribute is in minutes. "60" gives one hour, while
                                    // "50000" (about 34.7 days) exceeds the 30-day limit and is
                                    // clamped to 30 days. Zero or negative values leave
                                    // PushFrequency unchanged.
                                    TimeSpan tmpSpan = TimeSpan.FromMinutes(Convert.ToInt32(pushFrequencyValue, CultureInfo.InvariantCulture));
                                    
                                    // Check if push Frequency exeeds the defined limit range, if it does, assign the value to be the limit value
                                    if(tmpSpan > UpdateDefinitionsPushFrequencyLimitRange)
                                    {
                                        PushFrequency = UpdateDefinitionsPushFrequencyLimitRange;
                                    }
                                    else if(tmpSpan > TimeSpan.Zero)
                                    {
                                        PushFrequency = tmpSpan;
                                    }
                                }
                                catch(Exception ex)
                                {
                                    // Non-numeric or out-of-range text is only logged, and the
                                    // previous PushFrequency stays.
                                    Logger.DefaultInstance.TryLog(null, ex);
                                }
                            }
                        }
                        else if (reader.Name == "CheckFor")
                        {
                            string outProduct = reader.GetAttribute("ProductName");
                            string outProdId = reader.GetAttribute("ProductID");
                            ProductTypes productID;
                            // Same mapping as the product definitions parser: only the two known
                            // ProductIDs parse ProductName as a ProductTypes member, and all
                            // others become GenericProduct.
                            if(UpdateManagerConstants.INSITEProductID != outProdId && UpdateManagerConstants.UpdateManagerProductID != outProdId)
                            {
                                productID = ProductTypes.GenericProduct;
                            }
                            else
                            {
                                productID = (ProductTypes)System.Enum.Parse(typeof(ProductTypes), outProduct);
                            }

                            outParameters.AddRange(GetUpdateInformationFromParameters(productID, outProduct, outProdId, reader.ReadSubtree()));
                        }
                        else if(reader.Name == "UpdateInformation")
                        {
                            // An "en" message (language compared case-insensitively) is taken only
                            // while no message is stored. A message in
                            // LocaleManager.CurrentCulture's two-letter language always replaces
                            // what is stored, so the current-language text wins whichever order
                            // the elements come in. Because Message is not cleared, after the
                            // first parse an "en" element no longer replaces it.
                            if(string.Compare("en", reader.GetAttribute("Language"), true) == 0 && string.IsNullOrEmpty(currentUpdateDefinationMessage))
                            {
                                currentUpdateDefinationMessage = reader.ReadString();
                            }
                            else if(string.Compare(LocaleManager.CurrentCulture.TwoLetterISOLanguageName, reader.GetAttribute("Language"), true) == 0)
                            {
                                currentUpdateDefinationMessage = reader.ReadString();
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Creates one UpdateXmlDefinition per SpecificLanguage child of a CheckFor, copying the
        /// product identity onto each entry and using the element text as its Location.
        /// </summary>
        private static List<UpdateXmlDefinition> GetUpdateInformationFromParameters(ProductTypes productId, string outProduct, string outProdId, XmlReader readerSubTree)
        {
            List<UpdateXmlDefinition> outlist = new List<UpdateXmlDefinition>();
            while(readerSubTree.Read())
            {
                if(readerSubTree.NodeType == XmlNodeType.Element)
                {
                    if(readerSubTree.Name == "SpecificLanguage")
                    {
                        string language = readerSubTree.GetAttribute("Language");
                        string showError = readerSubTree.GetAttribute("ShowError");
                        string location = readerSubTree.ReadString();
                        UpdateXmlDefinition outParam = new UpdateXmlDefinition();
                        outParam.Products = productId;
                        outParam.ProductName = outProduct;
                        // bool.Parse throws if ShowError is missing or is not a boolean, which
                        // ends the whole parse.
                        outParam.ShowError = bool.Parse(showError);
                        outParam.Language = language;
                        outParam.Location = location;
                        outParam.ProductID = outProdId;
                        outlist.Add(outParam);
                        Logger.DefaultInstance.TryLog(typeof(UpdateDefinitionsXmlParser), LogMessages.GetLogMessage("xml-log17") + productId.ToString() + LogMessages.GetLogMessage("xml-log18") + location);
                    }
                }
            }

            return outlist;
        }

        private static bool IsHighestUMVersion(string Version)
        {
            bool checkVersion = true;
            // Location parts are compared as text with these numbers, so a part with a leading
            // zero such as "03" does not match 3.
            System.Version currentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            string[] version = Version.Split(new char[] { '.' });
            if("0" == version[0] || string.Compare(Version, highestUMVersion, true) == 0)
            {
                checkVersion = true;
            }
            else if(currentVersion.Major.ToString(CultureInfo.InvariantCulture) == version[0])
            {
                if(version.Length < 2 || "0" == version[1])
                {
                    checkVersion = true;
                }
                else if(currentVersion.Minor.ToString(CultureInfo.InvariantCulture) == version[1])
                {
                    if(version.Length < 3 || "0" == version[2])
                    {
                        checkVersion = true;
                    }
                    else if(currentVersion.Build.ToString(CultureInfo.InvariantCulture) == version[2])
                    {
                        if(version.Length < 4 || "0" == version[3])
                        {
                            checkVersion = true;
                        }
                        else if(currentVersion.Revision.ToString(CultureInfo.InvariantCulture) == version[3])
                        {
                            checkVersion = true;
                        }
                        else
                        {
                            checkVersion = false;
                        }
                    }
                    else
                    {
                        checkVersion = false;
                    }
                }
                else
                {
                    checkVersion = false;
                }
            }
            else
            {
                checkVersion = false;
            }

            return checkVersion;
        }

        #endregion
    }
}
