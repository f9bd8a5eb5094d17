using System.IO;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    internal partial class XMLMetadataProvider
    {
        /// <summary>
        /// Opens a resource file under its resource key; the file is parsed in the background.
        /// </summary>
        /// <exception cref="FileNotFoundException">The file does not exist.</exception>
        private void LoadXMLFile(string xmlFile, int resource)
        {
            if (!File.Exists(xmlFile))
            {
                throw new FileNotFoundException("XML resource file not found.", xmlFile);
            }

            this.XmlResourceDictionary[(ResourceKey)resource] = new XmlResource(xmlFile);
        }

        /// <summary>
        /// Opens the data pack's copy of a resource file in place of the installed one.
        /// </summary>
        private void LoadXMLFile(string xmlFile, string datapackXmlFile, int resource, int datapackResource)
        {
            this.LoadXMLFile(datapackXmlFile, datapackResource);
        }
    }
}
