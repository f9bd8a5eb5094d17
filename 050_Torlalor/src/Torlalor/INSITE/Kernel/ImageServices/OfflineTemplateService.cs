using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.Image;
using Torlalor.INSITE.Kernel.ImageServicesPreGTIS45;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.MetadataServices.XmlSchemas;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

namespace Torlalor.INSITE.Kernel.ImageServices
{
    class OfflineTemplateService : IOfflineTemplateService
    {
        #region Private Fields
        private String m_templateFilePath = string.Empty;
        private IMetadataServices m_metadataServices;
        private IParameterMetadataProvider m_parameterMetadataProvider;
        #endregion


        /// <summary>
        /// Initialize OfflineTemplateService.
        /// </summary>
        /// <param name="parameterMetadataProvider"></param>
        /// <param name="metadataServices"></param>
        /// <param name="templateFilePath"></param>
        public OfflineTemplateService(IParameterMetadataProvider parameterMetadataProvider, IMetadataServices metadataServices, String templateFilePath)
        {
            // The path is stored as given, without any check, so a null or missing file only
            // surfaces when a later member uses it.
            m_templateFilePath = templateFilePath;
            m_metadataServices = metadataServices;
            m_parameterMetadataProvider = parameterMetadataProvider;
        }

        /// <summary>
        /// Writes the template for printing as an XML document (TransformType.DisplayFormat).
        /// </summary>
        /// <returns>The path of the printable document.</returns>
        public String TransformTemplateForPrinting()
        {
            return TransformTemplateForPrinting(TransformType.DisplayFormat);
        }

        /// <summary>
        /// Writes the template's features, sub-features and parameters, each with its id, name and
        /// template value, to a file in the temp folder: an XML document (DisplayFormat) or one
        /// comma-separated line an item (CSV).
        /// </summary>
        /// <returns>The path of the file written.</returns>
        /// <exception cref="ECMServicesException">The template file does not exist (FileNotFound) or is no compressed template (InvalidFileFormat).</exception>
        internal String TransformTemplateForPrinting(TransformType transformType)
        {
            XmlElement template = ReadTemplate();
            int ecuType;
            int.TryParse(template.GetAttribute("ModType"), out ecuType);

            XmlDocument printDocument = new XmlDocument();
            XmlElement printRoot = printDocument.CreateElement("PrintableTemplate");
            printRoot.SetAttribute("TemplateFile", m_templateFilePath);
            printRoot.SetAttribute("ModuleName", template.GetAttribute("ModuleName"));
            printDocument.AppendChild(printRoot);
            AddPrintItems(template, printRoot, ecuType);

            String printFilePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(m_templateFilePath) + (transformType == TransformType.CSV ? ".csv" : ".xml"));
            if (transformType == TransformType.CSV)
            {
                StringBuilder csv = new StringBuilder();
                foreach (XmlElement item in printRoot.SelectNodes("//*[@ID]"))
                {
                    csv.AppendLine(String.Join(",", new[] { item.Name, item.GetAttribute("ID"), item.GetAttribute("Name"), item.GetAttribute("Value") }.Select(CsvField)));
                }
                File.WriteAllText(printFilePath, csv.ToString());
            }
            else
            {
                printDocument.Save(printFilePath);
            }
            return printFilePath;
        }

        /// <summary>
        /// The template's root element, read from the compressed template file.
        /// </summary>
        private XmlElement ReadTemplate()
        {
            if (!File.Exists(m_templateFilePath))
            {
                throw new ECMServicesException(ECMServicesErrorCodes.FileNotFound, "The template file " + m_templateFilePath + " does not exist.");
            }
            XmlDocument template = new XmlDocument();
            // Resolving external entities is turned off, as when a template is transferred.
            template.XmlResolver = null;
            try
            {
                using (Stream templateStream = ImageServicesPreGTIS45.Utilities.ExtractFile(m_templateFilePath))
                {
                    template.Load(templateStream);
                }
            }
            catch (Exception exception) when (exception is InvalidDataException || exception is IOException || exception is XmlException)
            {
                throw new ECMServicesException(ECMServicesErrorCodes.InvalidFileFormat, "The file " + m_templateFilePath + " is not a template: " + exception.Message);
            }
            if (template.DocumentElement.Name != "Template")
            {
                throw new ECMServicesException(ECMServicesErrorCodes.InvalidFileFormat, "The file " + m_templateFilePath + " is not a template.");
            }
            return template.DocumentElement;
        }

        /// <summary>
        /// Adds a print item for each feature, sub-feature and parameter under the template node;
        /// the elements that only group them (Features, SubFeatures, Parameters) are passed through.
        /// </summary>
        private void AddPrintItems(XmlElement templateNode, XmlElement printNode, int ecuType)
        {
            foreach (XmlElement item in templateNode.ChildNodes.OfType<XmlElement>())
            {
                if (item.Name == TemplateConstants.Feature || item.Name == TemplateConstants.SubFeature || item.Name == TemplateConstants.Parameter)
                {
                    int id = Int32.Parse(item.GetAttribute("ID"));
                    XmlElement printItem = printNode.OwnerDocument.CreateElement(item.Name);
                    printItem.SetAttribute("ID", id.ToString());
                    printItem.SetAttribute("Name", item.Name == TemplateConstants.Parameter ? m_metadataServices.GetParameterDisplayNameInEnglish(id, ecuType) : GetFeatureName(ecuType, id));
                    printItem.SetAttribute("Value", item.GetAttribute("V"));
                    printNode.AppendChild(printItem);
                    AddPrintItems(item, printItem, ecuType);
                }
                else
                {
                    AddPrintItems(item, printNode, ecuType);
                }
            }
        }

        /// <summary>
        /// The feature's name, or an empty name when the metadata knows no such feature.
        /// </summary>
        private String GetFeatureName(int ecuType, int featureId)
        {
            IFeatureDefinition feature = m_metadataServices.FeatureDefinitions.GetFeatureDefinition(ecuType, featureId);
            return feature != null ? feature.Name : String.Empty;
        }

        private static String CsvField(String field)
        {
            return field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? field : "\"" + field.Replace("\"", "\"\"") + "\"";
        }
    }
}
