/*
 * Holds the element names, attribute names and XPath paths for reading the feature maps, with
 * their features, subfeatures and parameters, out of XML documents. The strings are kept on an
 * abstract class as static members, so they are read through the class name.
 */
namespace Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders
{
    internal abstract class MetadataProviderConstants
    {
        #region XML XPath constants
        public static readonly string MAPS = "MAPS";
        public static readonly string MAP = "MAP";
        public static readonly string mapID = "mapID";
        public static readonly string FEATURES = "FEATURES";
        /// <summary>
        /// A const string is copied into the code that uses it and can serve as a switch case or
        /// attribute argument. The static readonly strings are read at run time instead.
        /// </summary>
        public const string featureID = "featureID";
        public static readonly string FEATURE = "FEATURE";
        /// <summary>
        /// The spaces on both sides keep the keyword apart from the terms it joins when it is put
        /// between two XPath conditions.
        /// </summary>
        public static readonly string OR = " or ";
        public static readonly string ZERO = "0";

        public static readonly string SUBFEATURES = "SUBFEATURES";
        public static readonly string SUBFEATURE = "SUBFEATURE";
        public static readonly string PARAMETERS = "PARAMETERS";
        public static readonly string PARAMETER = "PARAMETER";
        public const string featureEnable = "featureEnable";
        public const string featureGTIS = "featureGTIS";
        public const string subFeatureID = "subFeatureID";
        public const string subFeatureEnable = "subFeatureEnable";
        public const string subFeatureGTIS = "subFeatureGTIS";
        public const string subFeatureParent = "subFeatureParent";
        public const string parameterID = "parameterID";

        /// <summary>
        /// Matches each Table row anywhere under a NewDataSet root, the layout a DataSet writes as
        /// XML by default.
        /// </summary>
        public const string tableNode = "//NewDataSet/Table";
        /// <summary>
        /// Finds FEATURES under MAP under MAPS at any depth, the same nesting as the element names
        /// above.
        /// </summary>
        public const string featuresNode = "//MAPS/MAP/FEATURES";
        #endregion
    }
}
