/*
 * Declares the step that turns one map's metadata text into XML, with private helpers for features
 * and subfeatures that take the working document and current elements by ref.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    internal class MetadataTransformer
    {
        #region Fields
        /// <summary>
        /// Typed as a string-to-string map; the next field maps strings to XmlElement instances.
        /// </summary>
        private Dictionary<string, string> m_mapToXSLT;
        private Dictionary<string, XmlElement> m_xsltToXML;
        #endregion //Fields

        #region Metadata transformation methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ParseDocument(string mapData, int mapId)
        {

            // Returns null for any map data and id, so callers must handle a null result.
            return null;
        }

        /// <summary>
        /// With ref on each argument, the helper can replace the caller's document, node, id or
        /// element variables with other instances, not only change the ones passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TransformMetadataFeatures(ref XmlDocument xmldoc, ref XmlNode featureNode, ref int mapId, ref XmlElement featuresTag, ref XmlElement featureTag)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TransformMetadataSubFeatures(XmlNodeList subNodesList, ref XmlDocument xmldoc, ref XmlNode featureNode, ref int mapId, ref XmlElement featuresTag, ref string Id, ref XmlElement subFeaturesTag)
        {

        }

        #endregion //Metadata transformation methods
        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MetadataTransformer()
        {

        }

        #endregion //Constructors
    }
}
