using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.MetadataServices.XmlSchemas;
using System;
using System.IO.Compression;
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
        /// Always returns null, so callers must treat a null print transformation as a possible
        /// result.
        /// </summary>
        public String TransformTemplateForPrinting()
        {
            return null;
        }
    }
}
