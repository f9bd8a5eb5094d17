using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.Kernel.INSITEImageReader;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45
{
    /// <summary>
    /// Wraps a loaded setup image document; header fields stay at their defaults until loadImage
    /// runs.
    /// </summary>
    internal class INSITEImage : IINSITEImagePreGTIS45, Torlalor.INSITE.Kernel.ECMServicesAPI.IINSITEImage
    {
        #region Constant Strings
        private static readonly string IR_REMOVE_ZERO_VALUE = "removeZeroValuesFromDataStatus";
        private static readonly string IR_32_BIT_MASK_VALUE = "32bitMask";
        private static readonly string IR_15_BIT_MASK_VALUE = "15bitMask";
        private static readonly string IR_SEND_DAMERAU = "sendDamerauLevOnly";
        #endregion

        #region MemberVariables
        private Dictionary<string, string> ImageReaderDetails;
        protected string _imageFilePath;
        protected XmlDocument _imageDoc;
        protected bool _canWrite;
        protected int _ecuType;
        protected int _detectType;
        protected int _systemType;
        protected string _version;
        protected bool _regionalSettingsApplied;
        protected bool _isLegacy;
        protected bool _closed;
        protected bool _is76Image;
        protected string _moduleName;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="INSITEImage"/> class.
        /// </summary>
        /// <param name="imageFilePath">The image file path.</param>
        /// <param name="imageDoc">The image doc.</param>
        public INSITEImage(string imageFilePath, XmlDocument imageDoc)
        {
            // Detect type, legacy and 76 flags are only set by loadImage.
            _systemType = _ecuType = 0;
            _version = String.Empty;
            _imageFilePath = imageFilePath;
            _imageDoc = imageDoc;
            _closed = _regionalSettingsApplied = false;
            loadImage();
        }

        /// <summary>
        /// Close this instance.
        /// </summary>
        public void Close()
        {
            // Only sets the flag; the document stays loaded and readable.
            _closed = true;
        }

        /// <summary>
        /// Gets the image file path.
        /// </summary>
        /// <value>
        /// The image file path.
        /// </value>
        public string ImageFilePath
        {
            get
            {
                return _imageFilePath;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can write.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance can write; otherwise, <c>false</c>.
        /// </value>
        public bool CanWrite
        {
            get
            {
                return _canWrite;
            }
        }

        /// <summary>
        /// Gets the ECU type.
        /// </summary>
        /// <value>
        /// The type of the ECU.
        /// </value>
        public int ECUType
        {
            get
            {
                return _ecuType;
            }
        }

        /// <summary>
        /// Gets the type of the system.
        /// </summary>
        /// <value>
        /// The type of the system.
        /// </value>
        public int SystemType
        {
            get
            {
                return _systemType;
            }
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public string Version
        {
            get
            {
                return _version;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [regional settings applied].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [regional settings applied]; otherwise, <c>false</c>.
        /// </value>
        public bool RegionalSettingsApplied
        {
            get
            {
                return _regionalSettingsApplied;
            }
        }

        /// <summary>
        /// Gets the type of the detect.
        /// </summary>
        /// <value>
        /// The type of the detect.
        /// </value>
        public int DetectType
        {
            get
            {
                return _detectType;
            }
        }

        /// <summary>
        /// Gets the Name of the device.
        /// </summary>
        /// <value>
        /// The Module name
        /// </value>
        public string ModuleName
        {
            get
            {
                return _moduleName;
            }
        }

        /// <summary>
        /// Gets an Image Parameter based on Id and Source Address.
        /// </summary>
        /// <param name="parameterId">The parameter id (MID/PID/SID).</param>
        /// <param name="sourceAddress">The source address of the target image.</param>
        /// <returns></returns>
        public IImageParameter GetParameter(string parameterId, int sourceAddress = 0)
        {
            // source address allows us to specify as 0 (current) or actual source address number
            // we previously allowed using "-1" but since the constant was changed (MIDs/PIDs)-
            // use of the constant instead of direct numbering is advised.
            
            ImageParameter imageParameter = null;
            // The devices address is passed through unchanged; the always-find address maps to the
            // pseudo address, and the current address maps to the engine or aftertreatment module
            // address according to the ECU type.
            if (sourceAddress != Constants.DEVICES_ADDRESS)
            {
                if (sourceAddress == Constants.ALWAYS_FIND_ADDRESS)
                {
                    sourceAddress = Constants.FAKE_TIS_ADDRESS; //update the temp address
                }
                else if (sourceAddress == Constants.CURRENT_ADDRESS)
                {
                    //find the address based on ecuType
                    if (_ecuType == (int)ECUFamily.engine)
                    {
                        sourceAddress = (int)DeviceAddress.ecm;
                    }
                    else
                    {
                        sourceAddress = (int)DeviceAddress.aftertreatment;
                    }
                }// end of block, if we already have a source address we'll just check the legacy setting only
            }

            XmlNode parameterNode = Utility.GetImageNode(_imageDoc,
                _isLegacy, _detectType, _systemType, parameterId, sourceAddress, _ecuType);
            if (parameterNode != null)
            {
                imageParameter = new ImageParameter(parameterNode, _isLegacy, _detectType, _is76Image);
            }

            
            // Fallback lookup under the pseudo-address KeyParameters. The XPath starts with "//",
            // so it searches the whole document and not just this key, and the first key at that
            // address returns the same result.
            if (imageParameter == null)
            {
                // Process each key to see if it's 11-13 or 01-03 format
                XmlNodeList keys = _imageDoc.SelectNodes("/DeviceSetupImageDoc/ParameterArrayPicture/KeyParameters");
                foreach (XmlNode key in keys)
                {
                    if (Int32.Parse(key.Attributes["sourceaddress"].Value) == Constants.FAKE_TIS_ADDRESS)
                    {
                        // we found a special MAX_SID pseudo address version 
                        // instead of searching the entire doc for every param-
                        // loop each key and directly search that pseudo key
                        parameterNode = key.SelectSingleNode("//KeyParameters[@sourceaddress=" + Constants.FAKE_TIS_ADDRESS + "]" +
                                                             "/Parameter[@PID_MID_SID='" + parameterId + "']");
                        if (parameterNode != null)
                        {
                            imageParameter = new ImageParameter(parameterNode, _isLegacy, _detectType, _is76Image);
                            break;
                        }
                    }
                }

            }

            // Ids unknown to the image can still be answered from the image reader settings by
            // building a one-node document that holds the setting value.
            if(imageParameter == null)
            {
                // a special case attribute that is tracked in the imagereader
                // but not in the tis - check here for such attributes that we
                // might be interested in-- it will have a pseudo tis id for us to check
                
                // these ids are based on the constants exposed in 
                // the IncalSettings.xml file
                Dictionary<string, string> settings = Utility.GetImageReaderDetails();
                switch (parameterId)
                {
                    case ImageParameter.TISID_WRITEDUMMYTISIDS:
                        #region write dummy ids
                        // When the setting is absent the result stays null.
                        if (settings.ContainsKey(IR_REMOVE_ZERO_VALUE))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml("<Parameter pseudoTisId=\"" + ImageParameter.TISID_WRITEDUMMYTISIDS + "\" " +
                                "removeLeadingZeros = \"" + settings[IR_REMOVE_ZERO_VALUE] + "\" value=\"" + settings[IR_REMOVE_ZERO_VALUE] + "\"/>");
                            imageParameter = new ImageParameter(doc.SelectSingleNode("//Parameter"), false, 0, false);
                        }
                        #endregion
                        break;
                    case ImageParameter.TISID_32BITMASK:
                        #region 32-bit mask 
                        if (settings.ContainsKey(IR_32_BIT_MASK_VALUE))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml("<Parameter pseudoTisId=\"" + ImageParameter.TISID_32BITMASK + "\" " +
                                "removeLeadingZeros = \"" + settings[IR_32_BIT_MASK_VALUE] + "\" value=\"" + settings[IR_32_BIT_MASK_VALUE] + "\"/>");
                            imageParameter = new ImageParameter(doc.SelectSingleNode("//Parameter"), false, 0, false);
                        }
                        #endregion
                        break;
                    case ImageParameter.TISID_15BITMASK:
                        #region 15-bit mask
                        if (settings.ContainsKey(IR_15_BIT_MASK_VALUE))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml("<Parameter pseudoTisId=\"" + ImageParameter.TISID_15BITMASK + "\" " +
                                "removeLeadingZeros = \"" + settings[IR_15_BIT_MASK_VALUE] + "\" value=\"" + settings[IR_15_BIT_MASK_VALUE] + "\"/>");
                            imageParameter = new ImageParameter(doc.SelectSingleNode("//Parameter"), false, 0, false);
                        }
                        #endregion
                        break;
                    case EmissionSpecificConstants.SENDDAMERAULEVENSHETINDISTANCEONLYTISID:
                        if (settings.ContainsKey(IR_SEND_DAMERAU))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml("<Parameter pseudoTisId=\"" + EmissionSpecificConstants.SENDDAMERAULEVENSHETINDISTANCEONLYTISID + "\" " +
                                "removeLeadingZeros = \"0\" value=\"" + settings[IR_SEND_DAMERAU] + "\"/>");
                            imageParameter = new ImageParameter(doc.SelectSingleNode("//Parameter"), false, 0, false);
                        }
                        break;
                }
            }
            
            return imageParameter;
        }

        /// <summary>
        /// Gets an Image Array.
        /// </summary>
        /// <param name="arrayId">The array id.</param>
        /// <returns></returns>
        public IImageArray GetArray(string arrayId)
        {
            IImageArray imageArray = null;
            // The pseudo address is always replaced by the branches below.
            int sourceAddress = Constants.FAKE_TIS_ADDRESS; // temp address by default

            // find the address based on ecuType
            if (_ecuType == (int)ECUFamily.engine)
            {
                sourceAddress = (int)DeviceAddress.ecm;
            }
            else
            {
                sourceAddress = (int)DeviceAddress.aftertreatment;
            }
            XmlNode parameterNode = null;
            if (IsLegacyImage)
            {
                parameterNode = _imageDoc.DocumentElement.SelectSingleNode(Constants.PARAMETER_ARRAY_PICTURE_IMAGE_NODE);
            }
            else
            {
                 parameterNode = _imageDoc.DocumentElement.SelectSingleNode(GetSourceNodeXPath(Constants.MODULE_IMAGE_NODE, sourceAddress));
                // Used only when no module node exists at the module's own address; it then
                // uses the module node at the devices address and looks for a KeyParameters node.
                if (parameterNode == null)
                {
                    // We should never reach this if block "31-08":  
                    // in this scenario, we are finding KeyParameters through Module image Node.
                    // This code is added since we are missing some scaling tables for Trucks.
                    int moduleAddress = Constants.DEVICES_ADDRESS;
                    parameterNode = _imageDoc.DocumentElement.SelectSingleNode(GetSourceNodeXPath(Constants.MODULE_IMAGE_NODE, moduleAddress));
                    if (parameterNode != null)
                    {
                        XmlNode targetNode = parameterNode.SelectSingleNode(GetSourceNodeXPath(Constants.KEY_PARAMETER_IMAGE_NODE, sourceAddress));
                        if (targetNode != null)
                        {
                            parameterNode = targetNode;
                            // Manipulating source node attribute as per the requirement.
                            // This change is done to use the tables in TIS file.
                            parameterNode.SelectSingleNode("//Parameter[@PID_MID_SID='" + arrayId + "']").Attributes["sourceaddress"].Value = sourceAddress.ToString();
                        }
                        else
                        {
                            parameterNode = null;
                        }
                    }
                }
            }

            string parameterId = null;
            // The "//" search runs over the whole document, not only below parameterNode.
            XmlNode arrayParameterNode = (parameterNode != null) ? parameterNode.SelectSingleNode("//Parameter[@PID_MID_SID='" + arrayId + "']") : null;
            XmlAttribute  targetAttribute = (arrayParameterNode != null) ? arrayParameterNode.Attributes["sourceaddress"] : null;
            if (targetAttribute != null)
            {
                Int32 destrAddress;
                Int32.TryParse(targetAttribute.Value, out destrAddress);
                parameterId = arrayParameterNode.Attributes["PID_MID_SID"].Value;

                // An array is built only when the parameter's own sourceaddress equals the module
                // address worked out above.
                if (parameterId.Equals(arrayId, StringComparison.OrdinalIgnoreCase) && destrAddress.Equals(sourceAddress))
                {

                    // Master Requirement "14-09":  
                    // This Validation is only for Trucks ECU.
                    if (parameterNode != null)
                    {
                        // Engine modules only accept two-dimensional arrays, checked on a copy of
                        // the node so the query stays inside it; other ECU types accept any array.
                        if (IsMatchingEcuType("engine"))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(parameterNode.OuterXml);
                            if (doc.SelectSingleNode("//Array[@id='" + arrayId + "' and @dimension='2']") != null)
                            {
                                imageArray = new ImageArray(parameterNode, this.IsLegacyImage, _detectType, false);
                            }
                        }
                        else
                        {
                            imageArray = new ImageArray(parameterNode, this.IsLegacyImage, _detectType, false);
                        }
                    }
                }
            }

            // Added this to make Trucks work with 302005 PID it should ideally work for only with 
            // truck ECUs on AS45 since nodes are different for 4.5. This logic will be modified as per
            // new schema in CGIS 5.0.
            if (imageArray == null && GeneralMethods.GetDeviceInformation().isAfterTreatmentEquipped)
            {
                // The fallback runs only when a parameter with this id was found earlier, so
                // parameterId is not null.
                if ((arrayId != null && parameterId != null &&
                    arrayId.Trim() == parameterId.Trim()))
                {
                    switch (arrayId.Trim())
                    {
                        case ImageParameter.DEF_SUGGESTED_TORLALOR_REFILL_QUANTITY:
                        case ImageParameter.DEF_SUGGESTED_THIRD_PARTY_REFILL_QUANTITY:
                        case ImageParameter.DEF_LAST_TORLALOR_REFILL:
                        case ImageParameter.DEF_LAST_THIRDPARTY_REFILL_QTY:
                            parameterNode = _imageDoc.DocumentElement.SelectSingleNode("//KeyParameters[@sourceaddress='" + (int)DeviceAddress.aftertreatment + "']/Parameter[@PID_MID_SID='"+arrayId+"']/Array");
                            if (parameterNode != null)
                            {
                                imageArray = new ImageArray(parameterNode, this.IsLegacyImage, _detectType, false);
                            }
                            break;
                    }
                }
            }
            return imageArray;
        }

        /// <summary>
        /// Gets a value indicating whether this instance has other devices.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has other devices; otherwise, <c>false</c>.
        /// </value>
        public bool HasOtherDevices
        {
            get
            {
                bool otherDevices = false;
                XmlNode node = _imageDoc.DocumentElement.SelectSingleNode(Constants.OTHER_DEVICES_NODE);
                if (null != node)
                {
                    otherDevices = true;
                }
                return otherDevices;
            }
        }

        /// <summary>
        /// Gets the other devices info.
        /// </summary>
        /// <returns></returns>
        public IDictionary<int, int> GetOtherDevicesInfo()
        {
            IDictionary<int, int> otherDevices = new Dictionary<int, int>();

            XmlNodeList otherDevicesNodes = _imageDoc.SelectNodes(Constants.OTHER_DEVICE_NODES);
            foreach (XmlNode node in otherDevicesNodes)
            {
                int destinationAddress;
                // A destination address that is missing throws; one that is not numeric skips the
                // device.
                if (Int32.TryParse(node.Attributes[Constants.DESTINATION_ADDRESS].Value, out destinationAddress))
                {
                    int ecuType;
                    string xPath = String.Format(
                        Constants.OTHER_DEVICE_ECU_TYPE_NODE,
                        new object[] { destinationAddress, Constants.MODULE_IMAGE_NODE });
                    XmlNode ecuTypeNode = _imageDoc.SelectSingleNode(xPath);
                    // Devices with no ECU type node, or a non-numeric one, are left out; a
                    // repeated destination address makes Add throw.
                    if (null != ecuTypeNode && Int32.TryParse(ecuTypeNode.ChildNodes[0].Value, out ecuType))
                    {
                        otherDevices.Add(destinationAddress, ecuType);
                    }
                }
            }
            return otherDevices;
        }

        /// <summary>
        /// Loads the image.
        /// </summary>
        protected virtual void loadImage()
        {
            // Resets every header field first, so a failed load leaves default values instead of
            // stale ones.
            _ecuType = _detectType = _systemType = 0;
            _version = String.Empty;
            _regionalSettingsApplied = _isLegacy = _closed = _is76Image = false;

            XmlElement root = _imageDoc.DocumentElement;
            if (root == null)
            {
                string id = CallContext.Current.id.ToString();
                string errorXML;
                errorXML = ApplicationError.ERROR_XML_INVALID.ToString();
                string value = "IncalImage::loadImage called with invalid XmlElement";
                Tuple<string, string>[] attribs = { new Tuple<string, string>("id", id), new Tuple<string, string>("errorXML", errorXML), new Tuple<string, string>("value" + _imageFilePath, value) };
                GeneralMethods.TrackCustomEvent("IncalImage", attribs);
                return;
            }

            XmlNode modNode = null;
            if (root.Name == Constants.MODULE_IMAGE_NODE)
            {
                modNode = root;
            }
            else
            {
                // Without a module root, the header comes from the module node at the devices
                // address.
                modNode = root.SelectSingleNode(GetSourceNodeXPath(Constants.MODULE_IMAGE_NODE, Constants.DEVICES_ADDRESS));
            }

            if (modNode == null)
            {
                // Failed to load IMAGE.  Check that file is a valid TIS file for a Torlalor device.
                string id = CallContext.Current.id.ToString();
                string errorXML;
                errorXML = ApplicationError.ERROR_XML_INVALID.ToString();
                string value = "IncalImage::loadImage called with invalid XmlElement";
                Tuple<string, string>[] attribs = { new Tuple<string, string>("id", id), new Tuple<string, string>("errorXML", errorXML), new Tuple<string, string>("value" + _imageFilePath, value) };
                GeneralMethods.TrackCustomEvent("IncalImage", attribs);
                return;
            }
            // Check for a regional settings node
            XmlNode device = modNode.SelectSingleNode("//RegionalSettings");
            // The "//" search covers the whole document, not only modNode, and a missing
            // DetectType attribute on the parent throws.
            if (device != null && ((int)ImageBlockType.regional == Int32.Parse(device.ParentNode.Attributes["DetectType"].Value)))
            {
                _regionalSettingsApplied = true;
            }
            //// If the parameter image node is the root node, we can't get the return pid or ecu type.
            XmlAttribute attribute = modNode.Attributes["returnpid"];
            if (attribute != null)
            {
                // The image version is taken from the "returnpid" attribute.
                _version = attribute.Value;
            }
            attribute = modNode.Attributes["ecutype"];
            if (attribute != null)
            {
                Int32.TryParse(attribute.Value, out _ecuType);
            }
            //// Init other image parameters.
            attribute = modNode.Attributes["DetectType"];
            if (attribute != null)
            {
                Int32.TryParse(attribute.Value, out _detectType);
            }
            attribute = modNode.Attributes["SystemType"];
            if (attribute != null)
            {
                Int32.TryParse(attribute.Value, out _systemType);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [uses image reader].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [uses image reader]; otherwise, <c>false</c>.
        /// </value>
        public bool IsLegacyImage
        {
            get
            {
                return _isLegacy;
            }
        }

        // "31-17":  This function is used to find the source node with a specific source address
        private string GetSourceNodeXPath(string nodeName, int address)
        {
            string expr = string.Format("/DeviceSetupImageDoc/{0}[@sourceaddress = {1}]", new object[] { nodeName, address});
            return expr;
        }

        /// <summary>
        /// Master Requirement "14-09":  This function is used to validate the ECU Type
        /// compared with Image module node. We are doing validation before finding
        /// the Image Parameter nodes within TIS file.
        /// </summary>
        /// <param name="ecuName"></param>
        /// <returns></returns>
        private bool IsMatchingEcuType(string ecuName)
        {

            bool isMatch = false;
            if (_ecuType == (int)ECUFamily.engine && "engine".Equals(ecuName, StringComparison.OrdinalIgnoreCase))
            {
                isMatch = true;
            }
            else if ("aftertreatment1".Equals(ecuName, StringComparison.OrdinalIgnoreCase) && _ecuType == (int)ECUFamily.aftertreatment)
            {
                return true;
            }

            return isMatch;
        }

        /// <summary>
        /// Gets the type of the detect.
        /// </summary>
        /// <param name="imageFilename">The image filename.</param>
        /// <returns></returns>
        public int GetDetectType(string imageFilename)
        {
            string extension;
            // Only the last three characters are checked, case-insensitively; a name shorter than
            // three characters throws.
            extension = imageFilename.Substring(imageFilename.Length - 3);
            extension = extension.ToUpper();
            if (extension == "TIS")
            {
                return (int)ECMServicesCommonTypesPreGTIS45.DetectType.DETECT_TYPE_ECU;
            }

            return 0; //Default catch-all value
        }
    }
}
