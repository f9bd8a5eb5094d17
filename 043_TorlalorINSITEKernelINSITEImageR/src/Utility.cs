using System.Collections.Generic;
using System.Xml;

namespace Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45
{
    /// <summary>
    /// Finds parameter nodes in an image and reads the image reader settings.
    /// </summary>
    internal static class Utility
    {
        /// <summary>
        /// The image reader settings file (INSITEImageReader.SetConfigFilePath); none while unset.
        /// </summary>
        public static string ConfigFilePath { get; set; }

        /// <summary>
        /// The Parameter node of the id: in a legacy image anywhere under the parameter picture,
        /// otherwise under the key parameters of the source address.
        /// </summary>
        public static XmlNode GetImageNode(XmlDocument imageDoc, bool isLegacy, int detectType, int systemType,
            string parameterId, int sourceAddress, int ecuType)
        {
            string xPath = "/DeviceSetupImageDoc/" + Constants.PARAMETER_ARRAY_PICTURE_IMAGE_NODE +
                (isLegacy ? "/" : "/" + Constants.KEY_PARAMETER_IMAGE_NODE + "[@sourceaddress=" + sourceAddress + "]") +
                "/Parameter[@PID_MID_SID='" + parameterId + "']";
            return imageDoc.SelectSingleNode(xPath);
        }

        /// <summary>
        /// The image reader settings, key to value: each &lt;add key="..." value="..."/&gt; under
        /// an ImageReader node of the settings file.
        /// </summary>
        public static Dictionary<string, string> GetImageReaderDetails()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            if (ConfigFilePath != null)
            {
                XmlDocument configDoc = new XmlDocument();
                configDoc.Load(ConfigFilePath);
                foreach (XmlNode node in configDoc.SelectNodes("//ImageReader/add"))
                {
                    settings[node.Attributes["key"].Value] = node.Attributes["value"].Value;
                }
            }
            return settings;
        }
    }
}
