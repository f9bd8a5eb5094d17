using System;
using System.Linq;
using System.Xml;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypes
{
    /// <summary>
    /// This class loads the configuration of ECM Services, stored as an encrypted XML document
    /// with an Applications root element, from the registry.
    /// </summary>
    public class ECMServicesConfiguration : DisposableObject
    {
        /// <summary>
        /// Singleton instance of this class
        /// </summary>
        private static ECMServicesConfiguration _singleton = new ECMServicesConfiguration();

        /// <summary>
        /// Private member variable that stores the configuration file path and name.
        /// </summary>
        private string _configurationFilePath;

        /// <summary>
        /// Contains the Configuration document for ECMServices.
        /// </summary>
        private XmlDocument _configDocument;

        /// <summary>
        /// Read only property that returns the singleton instance of this ECMServicesConfiguration object
        /// </summary>
        public static ECMServicesConfiguration Configuration
        {
            get { return _singleton; }
        }

        /// <summary>
        /// Default constructor for ECMServicesConfiguration class.
        /// </summary>
        private ECMServicesConfiguration()
        {
        }

        /// <summary>
        /// Loads the configuration document from the configuration data stored in the registry.
        /// </summary>
        public void LoadConfiguration()
        {
            //Read the Configuration file into an XMLDocument.
            this._configDocument = new XmlDocument();

            // Get the settings from registry.
            var configurationXMLData = ReadECMServicesConfigurationFile();

            // Check if a default value was returned
            if (configurationXMLData == "FAILED")
            {
                MessageBox.Show(CommonResources.ECMServicesConfigurationFailed,
                                CommonResources.ECMServicesConfigurationFailedMessage, MessageType.Critical);
            }
            else
            {
                this._configDocument.LoadXml(configurationXMLData);
            }
        }

        public static string ReadECMServicesConfigurationFile()
        {
            LogViewer log = new LogViewer();
            // Check and return the configuration data from registry.
            RegistryReader.RegistryReader regDataCore = new RegistryReader.RegistryReader();
            string encrptedConfigData = regDataCore.GetKernelRegistryEntry("ConfigurationXml", "DEFAULT_ECMServicesConfig");
         
            if (encrptedConfigData == "DEFAULT_ECMServicesConfig")
            {
            log.Log("ERROR: In ECMServicesConfiguration.cs::LoadConfiguration - Cannot read the config file ConfigurationXml from the Registry. Exiting...", LogLevel.ERROR);
            return "FAILED";
            }
            else
            {
                return DecryptData(encrptedConfigData, Constants.KEY);
            }          
        }

        #region Encrypt & Decrypt Logic
        /// <summary>
        /// Takes the encrypted string and translates it back to the ASCII (readable) value using the key value.
        /// </summary>
        /// <param name="textToDecrypt"></param>
        /// <param name="iKey"></param>
        /// <returns></returns>
        public static string DecryptData(string textToDecrypt, int iKey )
        {
            string result = "";
            int textLength = textToDecrypt.Length;

            int[] lineOctets = new int[textLength];
            int count;

            //populate an array with the octets of the message
            for(count = 0; count < textLength; count++)
            {
                lineOctets[count] = ((int)(textToDecrypt[count]) + Constants.ASCII_CHAR_COUNT - iKey) % Constants.ASCII_CHAR_COUNT;
            }

            foreach (int item in lineOctets)
            {
                result += (char)item;
            }
            return result;

        }
        #endregion

        /// <summary>
        /// Returns the value of the key passed in.
        /// </summary>
        /// <param name="key">A string containing the key.</param>
        /// <returns>A string containing the value of the key.</returns>      
        public string GetConfigurationValue(String key)
        {
            // Initializing Variables.
            string value = "Default";
            XmlNode applicationsNode = this._configDocument.SelectSingleNode("Applications");
            if (null == applicationsNode)
            {
                return value;
            }
            foreach (XmlNode childNode in applicationsNode.ChildNodes)
            {
                if (childNode.Name == "#comment")
                {
                    continue;
                }
                else
                {
                    if (childNode.Name == key)
                    {
                        value = childNode.InnerText;
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Set XML Node for the key and corresponding value passed in.
        /// </summary>     
        /// <param name="key">Key of the XML Node</param>
        /// <param name="value">Value for the xml node</param>
        public void SetConfigurationValue(String key, string value)
        {
            // Get a Document Element 
            XmlNodeList nodeCollection = this._configDocument.GetElementsByTagName("Applications");

            // Remove the Xmlnode, if the xmlnode exist
            foreach (XmlNode node in nodeCollection[0])
            {
                if ( node.Name == key )
                {
                    this._configDocument.SelectSingleNode("Applications").RemoveChild(node);    
                }
            }
            // Create a Xml element  
            XmlElement elementNode = this._configDocument.CreateElement(key);
            // Create a Xml text node
            XmlText textNode = this._configDocument.CreateTextNode(value);
            // Append the Xml text node
            elementNode.AppendChild(textNode);
            // Append the Xml Element
            this._configDocument.SelectSingleNode("Applications").AppendChild(elementNode);
        }

        /// <summary>
        /// Gets the thevalue from ConfigurationDocument for the key passed in. If the configuration value is not found,
        /// then the default value is returned.
        /// </summary>
        /// <returns>The configuration value for the key or the defaultValue.</returns>
        public T GetConfigurationValue<T>(String key, T defaultValue = default(T))
        {
            // initialize returnValue
            T returnValue = defaultValue;

            // Get the xml node for the key
            XmlNodeList collection = this._configDocument.GetElementsByTagName(key);

            // if the node was not found, then return the default value
            if ((null == collection) || (collection.Count < 1))
            {
                return returnValue;
            }

            if (0 < collection[0].ChildNodes.Count)
            {
                returnValue = (T)Convert.ChangeType(collection[0].ChildNodes[0].Value, typeof(T));
            }

            return returnValue;
        }

        /// <summary>
        /// Perform cleanup of this object.
        /// </summary>
        protected override void CleanUp()
        {
            // Check if the Configuration Document is not already null
            if (null != this._configDocument)
            {
                this._configDocument = null;
            }

            // Call the base class
            base.CleanUp();
        }
    }
}
