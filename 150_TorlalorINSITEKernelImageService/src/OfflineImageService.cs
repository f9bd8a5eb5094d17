using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.INSITEImageReader;
using ER = Resources.ErrorResources;

namespace Torlalor.INSITE.Kernel.ImageServicesPreGTIS45
{
    /// <summary>
    /// An image file opened with no connection, read through the kernel's image reader. It prints
    /// the values the image holds for the features asked for.
    /// </summary>
    internal class OfflineImageService : IOfflineImageService
    {
        private IMetadataServices metadataServices;
        private string imageFilePath;
        private IINSITEImageGTIS45 image;

        /// <summary>
        /// Opens the image file.
        /// </summary>
        /// <exception cref="ECMServicesException">The file does not exist (FileNotFound) or is no image (InvalidFileFormat).</exception>
        public OfflineImageService(IMetadataServices metadataServices, string imageFilePath)
        {
            if (!File.Exists(imageFilePath))
            {
                throw new ECMServicesException(ECMServicesErrorCodes.FileNotFound, string.Format(ER.ImageFileNotFound, imageFilePath));
            }
            try
            {
                image = (IINSITEImageGTIS45)INSITEImageReader.INSITEImageReader.ImageReader.OpenImage(imageFilePath);
            }
            catch (XmlException e)
            {
                throw new ECMServicesException(ECMServicesErrorCodes.InvalidFileFormat, string.Format(ER.InvalidImageFile, imageFilePath, e.Message));
            }
            this.metadataServices = metadataServices;
            this.imageFilePath = imageFilePath;
        }

        /// <summary>
        /// An image opened offline belongs to no connection, so it prints the features a template
        /// prints.
        /// </summary>
        public IPrintableFeatureInformations SupportedPrintableFeatures
        {
            get { return metadataServices.GetSupportedTemplatePrintableFeatures(); }
        }

        /// <summary>
        /// Writes each feature asked for, with the name, id and image value of each of its
        /// parameters that the image holds, to an XML file in the temp folder.
        /// </summary>
        /// <exception cref="ECMServicesException">The metadata knows no such feature for the image's ECU type (InvalidToken).</exception>
        public string TransformImageForPrinting(string selectedFeatures)
        {
            string printFilePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(imageFilePath) + ".xml");
            using (XmlTextWriter writer = new XmlTextWriter(printFilePath, Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("PrintableImage");
                writer.WriteAttributeString("ImageFile", imageFilePath);
                writer.WriteAttributeString("ModuleName", image.ModuleName);
                foreach (string selectedFeature in selectedFeatures.Split(','))
                {
                    int featureId = int.Parse(selectedFeature);
                    IFeatureDefinition feature = metadataServices.FeatureDefinitions.GetFeatureDefinition(image.ECUType, featureId);
                    if (feature == null)
                    {
                        throw new ECMServicesException(ECMServicesErrorCodes.InvalidToken, string.Format(ER.UnknownFeature, featureId, image.ECUType));
                    }
                    writer.WriteStartElement("Feature");
                    writer.WriteAttributeString("ID", featureId.ToString());
                    writer.WriteAttributeString("Name", feature.Name);
                    foreach (int parameterId in feature.Parameters)
                    {
                        IImageParameter parameter = image.GetParameter(parameterId.ToString());
                        if (parameter != null)
                        {
                            writer.WriteStartElement("Parameter");
                            writer.WriteAttributeString("ID", parameter.Id);
                            writer.WriteAttributeString("Name", metadataServices.GetParameterDisplayNameInEnglish(parameterId, image.ECUType));
                            writer.WriteAttributeString("Value", parameter.Value);
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            return printFilePath;
        }

        public string TransformImageForPrinting(IPrintableFeatureInformations selectedFeatures)
        {
            return TransformImageForPrinting(string.Join(",", selectedFeatures.Select(feature => feature.Id)));
        }

        /// <summary>
        /// The image holds the values, so the connection is not needed to print them.
        /// </summary>
        public string TransformImageForPrinting(string selectedFeatures, int connectionID)
        {
            return TransformImageForPrinting(selectedFeatures);
        }

        public string TransformImageForPrinting(IPrintableFeatureInformations selectedFeatures, int connectionID)
        {
            return TransformImageForPrinting(selectedFeatures);
        }

        public void Close()
        {
            INSITEImageReader.INSITEImageReader.ImageReader.CloseImage(imageFilePath);
        }
    }
}
