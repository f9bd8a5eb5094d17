using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Torlalor.UpdateManager.UpdateModel.Xml
{
    /// <summary>
    /// A concrete XML parser class for the marketing names update type.
    /// </summary>
    internal sealed class MarketingNamesXmlParser : IXmlParser
    {
        /// <summary>
        /// This function will look for the marketing names root document node
        /// and the existance of any child nodes beneath it to determine
        /// if this Xml parser handles this particular Xml file structure.
        /// </summary>
        /// <param name="xmlFileContents">The contents of the Xml file to check.</param>
        /// <returns>Whether or not this Xml parser manages the specific Xml file format.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckFormat(string xmlFileContents)
        {
            StringReader xmlSR = new StringReader(xmlFileContents);
            XmlTextReader xml = new XmlTextReader(xmlSR);
            // Clearing the resolver stops the reader from fetching external entities or DTDs named
            // in the file.
            xml.XmlResolver = null;
            bool initNodeFound = false;
            bool childNodeFound = false;
            bool configurationNodeFound = false;

            while (xml.Read())
            {
                if (XmlNodeType.Element == xml.NodeType)
                {
                    // A configuration root means the file belongs to another format. Reading stops
                    // and the check returns false whatever else was seen.
                    if (Constants.ConfigurationInitNodeName == xml.Name)
                    {
                        configurationNodeFound = true;
                        break;
                    }
                    else if (Constants.MKTXmlInitNodeName == xml.Name)
                    {
                        initNodeFound = true;
                    }
                    else if (Constants.MKTXmlBaseNodeName == xml.Name)
                    {
                        // A base node seen before the init node means the file is not in this
                        // format, so reading stops without a match.
                        if (!initNodeFound)
                        {
                            break;
                        }
                        else
                        {
                            childNodeFound = true;
                            break;
                        }
                    }
                }

                if (initNodeFound && childNodeFound)
                {
                    break;
                }
            }
            xml.Close();
            xmlSR.Close();
            // Both the init node and a following base node are required, and no configuration node
            // may have come first.
            bool result = childNodeFound && initNodeFound && !configurationNodeFound;
            return result;
        }

        /// <summary>
        /// This method parses the Xml file into working Marketing Name Update
        /// which this Xml parser recognizes as the only valid form.
        /// </summary>
        /// <param name="xmlFileContents">The contents of the Xml file to be parsed.</param>
        /// <returns>The List of Marketing Name Updates made from the Xml file.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Update> ParseXmlFile(string xmlFileContents)
        {
            try
            {
                List<Update> result = new List<Update>();

                StringReader xmlSR = new StringReader(xmlFileContents);
                XmlTextReader xml = new XmlTextReader(xmlSR);
                xml.XmlResolver = null;

                while (xml.Read())
                {
                    if (XmlNodeType.Element == xml.NodeType && Constants.MKTXmlBaseNodeName == xml.Name)
                    {
                        try
                        {
                            // A missing name attribute makes ToLower throw. The inner catch then
                            // drops just this entry and parsing goes on.
                            string marketingName = xml.GetAttribute(Constants.MKTNameKey).ToLower();
                            // The element's text content is kept as the language folder, stored in
                            // Description.
                            string languageFolder = xml.ReadString();
                            
                            Update marketingNameLanguage = new Update();
                            marketingNameLanguage.Name = marketingName;
                            marketingNameLanguage.Description = languageFolder;

                            marketingNameLanguage.Type = UpdateType.MarketingNamesType;
                            marketingNameLanguage.Product = ProductTypes.INSITE;
                            marketingNameLanguage.ProductId = UpdateManagerConstants.INSITEProductID;
                            result.Add(marketingNameLanguage);

                        }
                        catch
                        {
                            // This exception indicates that the current attribute being read
                            // isn't one of the valid attributes so the Marketing Name update
                            // should not be created.
                        }
                    }
                }
                xml.Close();
                xmlSR.Close();
                return result;

            }
            catch
            {
                // Any failure outside a single entry yields an empty list instead of an exception,
                // so the manager still sees the format as handled.
                return new List<Update>();
            }
        }
    }
}
