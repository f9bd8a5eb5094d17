using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web.Script.Serialization;
using System.Xml;
using CILCompressionUtilitiesLib;
using Torlalor.INSITE.CNL.ImageConverter.Interfaces;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.INSITEImageReader;

namespace Torlalor.INSITE.CNL.ImageConverter
{
    /// <summary>
    /// Converts an ECM image file to a template and exports it to JSON. The image is opened through
    /// the kernel's image services and its values read through the kernel's image reader; names and
    /// units come from the kernel's metadata.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ImageConverter : IImageConverter
    {
        private IECMServices kernel;

        public void Initialize(object kernel)
        {
            this.kernel = (IECMServices)kernel;
        }

        /// <summary>
        /// Writes the image's header and the values of the ECM's parameters as a template, compressed
        /// as template files are.
        /// </summary>
        /// <exception cref="ECMServicesException">The image file does not exist (FileNotFound) or is no image (InvalidFileFormat).</exception>
        public void ConvertImageToTemplate(string imageFilePath, string templateFilePath)
        {
            string moduleName;
            ImageInfo image = ReadImage(imageFilePath, out moduleName);
            XmlDocument template = new XmlDocument();
            XmlElement root = template.CreateElement(Constants.Template);
            root.SetAttribute(Constants.ModuleTypeAttribute, image.ModType);
            root.SetAttribute(Constants.DetectTypeAttribute, image.DetectType);
            root.SetAttribute(Constants.SystemTypeAttribute, image.SysType);
            root.SetAttribute(Constants.ModuleNameAttribute, moduleName);
            root.SetAttribute(Constants.ImageVersionAttribute, image.ImageVersion);
            root.SetAttribute(Constants.CanWriteAttribute, image.CanWrite);
            template.AppendChild(template.CreateXmlDeclaration("1.0", "utf-8", null));
            template.AppendChild(root);
            XmlElement parameters = template.CreateElement(Constants.Parameters);
            root.AppendChild(parameters);
            foreach (Parameter parameter in image.Parameters.Parameter)
            {
                XmlElement element = template.CreateElement(Constants.Parameter);
                element.SetAttribute(Constants.ID, parameter.Id);
                element.SetAttribute(Constants.Value, parameter.Value);
                parameters.AppendChild(element);
            }
            template.Save(templateFilePath);
            Torlalor.INSITE.Kernel.ImageServicesPreGTIS45.Utilities.CompressFile(templateFilePath);
        }

        /// <summary>
        /// Writes the image's header, the ECM's parameters and those of the other devices as JSON.
        /// </summary>
        /// <exception cref="ECMServicesException">The image file does not exist (FileNotFound) or is no image (InvalidFileFormat).</exception>
        public void ExportImageToJsonFile(string imageFilePath, string jsonFilePath)
        {
            JsonImage jsonImage = new JsonImage();
            string moduleName;
            jsonImage.Image = ReadImage(imageFilePath, out moduleName);
            File.WriteAllText(jsonFilePath, new JavaScriptSerializer().Serialize(jsonImage));
        }

        /// <summary>
        /// Reads the header and the parameters of each source address of the image, and the name of its module.
        /// </summary>
        private ImageInfo ReadImage(string imageFilePath, out string moduleName)
        {
            IOfflineImageService imageService = kernel.ImageServices.Add(imageFilePath);
            try
            {
                IINSITEImageGTIS45 image = (IINSITEImageGTIS45)INSITEImageReader.ImageReader.OpenImage(imageFilePath);
                XmlDocument imageDoc = new XmlDocument();
                imageDoc.LoadXml(new CICompressionLib().DecompressToString(imageFilePath));

                moduleName = image.ModuleName ?? string.Empty;
                ImageInfo imageInfo = new ImageInfo();
                imageInfo.ImageVersion = image.Version;
                imageInfo.ModType = image.ECUType.ToString();
                imageInfo.DetectType = image.DetectType.ToString();
                imageInfo.SysType = image.SystemType.ToString();
                imageInfo.CanWrite = image.CanWrite.ToString();

                IDictionary<int, int> otherDevices = image.GetOtherDevicesInfo();
                imageInfo.Parameters = new Parameters();
                imageInfo.Parameters.Parameter = new List<BaseParameter>();
                foreach (XmlElement key in imageDoc.SelectNodes("/DeviceSetupImageDoc/ParameterArrayPicture/KeyParameters"))
                {
                    int sourceAddress = int.Parse(key.GetAttribute("sourceaddress"));
                    if (!otherDevices.ContainsKey(sourceAddress))
                    {
                        imageInfo.Parameters.Parameter.AddRange(ReadParameters(image, key, sourceAddress, image.ECUType));
                    }
                }
                if (otherDevices.Count > 0)
                {
                    imageInfo.OtherDevices = new OtherDevices();
                    imageInfo.OtherDevices.OtherDevice = new List<OtherDevice>();
                    foreach (KeyValuePair<int, int> device in otherDevices)
                    {
                        OtherDevice otherDevice = new OtherDevice();
                        otherDevice.SourceAddress = device.Key.ToString();
                        otherDevice.ModType = device.Value.ToString();
                        otherDevice.Parameters = new List<BaseParameter>();
                        foreach (XmlElement key in imageDoc.SelectNodes("/DeviceSetupImageDoc/ParameterArrayPicture/KeyParameters[@sourceaddress='" + device.Key + "']"))
                        {
                            otherDevice.Parameters.AddRange(ReadParameters(image, key, device.Key, device.Value));
                        }
                        imageInfo.OtherDevices.OtherDevice.Add(otherDevice);
                    }
                }
                return imageInfo;
            }
            finally
            {
                imageService.Close();
            }
        }

        /// <summary>
        /// The parameters under a key of the image, each with the value the image reader gives for it
        /// at the key's source address and its English name and unit.
        /// </summary>
        private IEnumerable<BaseParameter> ReadParameters(IINSITEImageGTIS45 image, XmlElement key, int sourceAddress, int ecuType)
        {
            IMetadataServices metadata = kernel.MetadataServices;
            foreach (XmlElement node in key.SelectNodes("Parameter").OfType<XmlElement>())
            {
                string id = node.GetAttribute("PID_MID_SID");
                IImageParameter imageParameter = image.GetParameter(id, sourceAddress);
                if (imageParameter == null)
                {
                    continue;
                }
                Parameter parameter = new Parameter();
                parameter.Type = Constants.Parameter;
                parameter.Id = id;
                parameter.Value = imageParameter.Value;
                int parameterId;
                if (int.TryParse(id, out parameterId))
                {
                    parameter.Name = metadata.GetParameterDisplayNameInEnglish(parameterId, ecuType);
                    IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, parameterId);
                    if (definition != null)
                    {
                        parameter.Unit = metadata.GetUnitShortNameInEnglish(definition.UnitId);
                    }
                }
                yield return parameter;
            }
        }
    }
}
