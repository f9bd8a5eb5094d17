/*
 * Gathers the XML element names and XPath paths for the solution metadata file in one abstract
 * class that is used only through its static members.
 */
using System.Runtime.CompilerServices;
using System.Xml.XPath;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    /// <summary>
    /// Being abstract, with only static members, the class is referenced by name and never
    /// instantiated.
    /// </summary>
    internal abstract class MetadataProviderConstants
    {
        #region Solution Metadata xml file node name's constants

        public readonly static string MAPS;
        public readonly static string MAP;
        public readonly static string mapID;

        public readonly static string FEATURES;
        /// <summary>
        /// Const values are compiled into the assemblies that use them, so changing a literal here
        /// takes effect there only after those assemblies are rebuilt.
        /// </summary>
        public const string featureID = "featureID";
        public readonly static string FEATURE;
        public readonly static string OR;
        public readonly static string ZERO;
        public readonly static string SUBFEATURES;
        public readonly static string SUBFEATURE;

        public readonly static string PARAMETERS;
        public readonly static string PARAMETER;

        public const string featureEnable = "featureEnable";
        public const string featureGTIS = "featureGTIS";

        public const string subFeatureID = "subFeatureID";

        public const string subFeatureEnable = "subFeatureEnable";
        public const string subFeatureGTIS = "subFeatureGTIS";
        public const string subFeatureParent = "subFeatureParent";

        public const string parameterID = "parameterID";

        #endregion //Solution Metadata xml file node name's constants
        #region XPath expressions for selecting selected xml node
        /// <summary>
        /// The same path XmlResource walks to build its key/value map, where each Table row holds
        /// key and value children.
        /// </summary>
        public const string tableNode = "//NewDataSet/Table";
        /// <summary>
        /// The leading // searches from the document root at any depth, so this selects FEATURES
        /// under every MAP of any MAPS element.
        /// </summary>
        public const string featuresNode = "//MAPS/MAP/FEATURES";
        #endregion // XPath expressions
    }
}
