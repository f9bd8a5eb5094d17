namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    using Torlalor.INSITE.MessageLogger;

    /// <summary>
    /// Metadata provider XML.
    /// </summary>
    internal partial class XMLMetadataProvider
    {
        /// <summary>
        /// Indexes in the
        /// <cref name="IMetadataProvider.XmlResources">XML resources list</cref> for
        /// the respective resource files.
        /// </summary>
        private static readonly string[] XMLResourceNames =
        {
            string.Empty,
            @"ArrayDescriptions.xml",
            @"CommonParameterAttributesDescriptions.xml",
            @"FeaturesDescriptions.xml",
            @"ParameterDescriptions.xml",
            @"ParameterDisplayNameValueMappingDescriptions.xml",
            @"ParameterResourceAttributesDescriptions.xml",
            @"ServicesDescriptions.xml",
            @"UnitDescriptions.xml",
            @"UsagesDescriptions.xml"
        };

        // use a dictionary to cache the XML lookups.
        /// <summary>XML Resource Dictionary.</summary>
        private Dictionary<ResourceKey, XmlResource> XmlResourceDictionary;

        /// <summary>
        /// Initializes a new instance of the <cref name="XMLMetadataProvider"/> class.
        /// </summary>
        /// <exception cref="FileNotFoundException">
        /// Thrown if the database file (or any needed xml files) was not found, or is
        /// not readable.
        /// </exception>
        /// <param name="xmlResourcesFolderPath">
        /// The full path to the root of the engine configuration databases.
        /// </param>
        /// <param name="datapack_xmlresourcefolder">The datapack folder override for xmlresources.</param>
        public XMLMetadataProvider(string xmlResourcesFolderPath, string datapack_xmlresourcefolder)
        {
            // One entry per loaded resource. Every later lookup indexes this dictionary and throws
            // KeyNotFoundException for a resource that was not loaded.
            this.XmlResourceDictionary = new Dictionary<ResourceKey, XmlResource>();

            // Since Parameter properties has to call GetParameterDisplayName() at ECU level
            // It was noticed that the Actual parameter file was being opened (huge
            // file) at every call. Instead open that and cache it in this dictionary
            for (int resource = (int)ResourceKey.ArrayResource;
                resource <= (int)ResourceKey.UsagesResource;
                ++resource)
            {
                // Loops over the ResourceKey values from ArrayResource to UsagesResource and uses
                // each value to index XMLResourceNames, so the enum order must match the array
                // order. Entry 0 is never loaded.
                string xmlFile = Path.Combine(xmlResourcesFolderPath, XMLResourceNames[resource]);
                // Path.Combine throws on a null argument, so the datapack folder must not be null.
                // When that folder has a file of the same name, both paths are passed; otherwise
                // only the base file is.
                string dp_xmlFile = Path.Combine(datapack_xmlresourcefolder, XMLResourceNames[resource]);
                if (File.Exists(dp_xmlFile))
                {
                    this.LoadXMLFile(xmlFile, dp_xmlFile, resource, resource);
                }
                else
                {
                    this.LoadXMLFile(xmlFile, resource);
                }
            }
        }

        /// <summary>
        /// Gets the <cref name="ArrayDescriptions.Type.name">Type Name</cref> for the
        /// <cref name="ArrayDescriptions.array.id">array ID</cref> starting with
        /// <paramref name="arrayId">the requested ID</paramref>.
        /// </summary>
        /// <param name="arrayId">The requested array Id, use '.' notation, i.e., 1 or 1.1 or 1.1.2 or 1.1.2.3.</param>
        /// <exception cref="InvalidDataException">
        /// Throws if <paramref name="arrayId">the requested ID</paramref> could not be
        /// found.
        /// </exception>
        /// <returns>
        /// The name of the <cref name="ArrayDescriptions.Type"/> for the <cref
        /// name="ArrayDescriptions.array.id">metadata array ID</cref> starting with
        /// <paramref name="arrayId">the requested array ID</paramref>.
        /// </returns>
        public string GetArrayName(int arrayId)
        {
            XmlResource xmlResource = this.XmlResourceDictionary[ResourceKey.ArrayResource];

            // Each resource has one shared builder, which is cleared before every query.
            // Concurrent lookups on the same resource would interleave their text.
            xmlResource.NavigationBuilder.Clear();
            // For example, arrayId 12 gives /ArrayCollection/Array[@id="12"]/Type.
            xmlResource.NavigationBuilder.AppendFormat(
                "/ArrayCollection/Array[@id=\"{0}\"]/Type",
                arrayId);

            // If the array is missing, SelectSingleNode returns null and the member access throws
            // NullReferenceException.
            return xmlResource.NavigationNode.SelectSingleNode(xmlResource.NavigationBuilder.ToString()).Attributes[@"name"].Value;
        }

        /// <summary>
        /// Gets the <cref name="FeaturesDescriptions.Feature.name">Feature Name</cref> for the
        /// <cref name="FeaturesDescriptions.Feature.id">feature ID</cref>
        /// <paramref name="featureId">the requested ID</paramref>.
        /// </summary>
        /// <param name="featureId">The requested feature ID.</param>
        /// <exception cref="InvalidDataException">
        /// Throws if <paramref name="featureId">the requested ID</paramref> could not be
        /// found.
        /// </exception>
        /// <returns>
        /// The name of the <cref name="FeaturesDescriptions.Feature"/> for the <cref
        /// name="FeaturesDescriptions.Feature.id">metadata feature ID</cref> starting with
        /// <paramref name="featureId">the requested feature ID</paramref>.
        /// </returns>
        public string GetFeatureName(int featureId)
        {
            XmlResource xmlResource = this.XmlResourceDictionary[ResourceKey.FeatureResource];

            xmlResource.NavigationBuilder.Clear();
            xmlResource.NavigationBuilder.AppendFormat(
                "/FeatureCollection/Feature[@id=\"{0}\"]",
                featureId);

            // A missing feature, or a feature without a name attribute, throws
            // NullReferenceException here.
            return xmlResource.NavigationNode.SelectSingleNode(xmlResource.NavigationBuilder.ToString()).Attributes[@"name"].Value;
        }

        /// <summary>
        /// Gets the <cref name="ParameterDisplayNameValueMappingDescriptions.value.displayValue">mapped value</cref> for the
        /// <cref name="ParameterDisplayNameValueMappingDescriptions.value.enumId">mapping ID</cref> <paramref name="enumId">the
        /// requested mapping ID</paramref> and <cref name="ParameterDisplayNameValueMappingDescriptions.value.enumValue">mapping
        /// raw value</cref> <paramref name="enumRawValue">the requested mapping raw value</paramref>.
        /// </summary>
        /// <param name="enumId">The requested mapping ID.</param>
        /// <param name="enumRawValue">The requested mapping raw value.</param>
        /// <exception cref="InvalidDataException">
        /// Throws if <paramref name="enumId">the requested mapping ID</paramref> or
        /// <paramref name="enumRawValue">the requested mapping raw value</paramref> could
        /// not be found.
        /// </exception>
        /// <returns>
        /// The <cref name="ParameterDisplayNameValueMappingDescriptions.value.displayValue">
        /// display value</cref> of <cref name="ParameterDisplayNameValueMappingDescriptions.value">
        /// mapping value</cref> for the <cref
        /// name="ParameterDisplayNameValueMappingDescriptions.value.enumId">metadata mapping ID</cref>
        /// starting with <paramref name="enumId">the requested mapping ID</paramref> and
        /// <cref name="ParameterDisplayNameValueMappingDescriptions.value.enumValue">metadata raw mapping value</cref>
        /// starting with <paramref name="enumRawValue">the requested mapping raw value</paramref>.
        /// </returns>
        public string GetEnumerationDisplayValue(int enumId, int enumRawValue)
        {
            XmlResource xmlResource = this.XmlResourceDictionary[ResourceKey.ParameterDisplayNameValueMappingResource];

            xmlResource.NavigationBuilder.Clear();
            // For example, enumId 3 with raw value 1 selects the value element with enumValue="1"
            // under ValueMapping enumId="3".
            xmlResource.NavigationBuilder.AppendFormat(
                "/ValueMappingCollection/ValueMapping[@enumId=\"{0}\"]/value[@enumValue=\"{1}\"]",
                enumId,
                enumRawValue);

            XmlNode singleNode = xmlResource.NavigationNode.SelectSingleNode(xmlResource.NavigationBuilder.ToString());

            // A missing mapping or raw value makes singleNode null, and this line throws
            // NullReferenceException.
            return singleNode.Attributes[@"displayValue"].Value;
        }

        /// <summary>
        /// Gets the <cref name="ParameterDisplayNameValueMappingDescriptions.value.displayValue">mapped value</cref> for the
        /// <cref name="ParameterDisplayNameValueMappingDescriptions.value.enumId">mapping ID</cref> <paramref name="enumId">the
        /// requested mapping ID</paramref> and <cref name="ParameterDisplayNameValueMappingDescriptions.value.enumValue">mapping
        /// display value</cref> <paramref name="enumValue">the requested mapping display value</paramref>.
        /// </summary>
        /// <param name="enumId">The requested mapping ID.</param>
        /// <returns>The enumerations dictionary for the requested mapping ID.</returns>
        public IDictionary<int, string> GetEnumerationDisplayValues(int enumId)
        {
            XmlResource xmlResource = this.XmlResourceDictionary[ResourceKey.ParameterDisplayNameValueMappingResource];

            xmlResource.NavigationBuilder.Clear();
            xmlResource.NavigationBuilder.AppendFormat(
                "/ValueMappingCollection/ValueMapping[@enumId=\"{0}\"]/value",
                enumId);

            // An unknown enumId gives an empty node list, so an empty dictionary is returned.
            XmlNodeList nodes = xmlResource.NavigationNode.SelectNodes(xmlResource.NavigationBuilder.ToString());

            Dictionary<int, string> displayValues = new Dictionary<int, string>();
            foreach (XmlNode node in nodes)
            {
                // The parse uses the invariant culture. A repeated enumValue makes Add throw
                // ArgumentException, and a non-numeric one makes int.Parse throw FormatException.
                displayValues.Add(
                    int.Parse(node.Attributes[@"enumValue"].Value, CultureInfo.InvariantCulture),
                    node.Attributes[@"displayValue"].Value);
            }

            return displayValues;
        }

        /// <summary>
        /// Gets the <cref name="ParameterDescriptions.Language.value">English
        /// name</cref> for the
        /// <cref name="ParameterDescriptions.Key.DetectType">detect type</cref>
        /// <paramref name="ecuType">the requested detect type</paramref> and
        /// <cref name="ParameterDescriptions.Key.id">parameter id</cref>
        /// <paramref name="parameterId">the requested parameter id</paramref>.
        /// </summary>
        /// <param name="parameterId">The requested parameter ID.</param>
        /// <param name="ecuType">The requested detect type.</param>
        /// <exception cref="InvalidDataException">
        /// Throws if <paramref name="ecuType">the requested detect type</paramref> or
        /// <paramref name="parameterId">the requested parameter ID</paramref> could not
        /// be found.
        /// </exception>
        /// <returns>
        /// The name of the <cref name="ParameterDescriptions.Language.value">parameter name</cref>
        /// for the <cref name="ParameterDescriptions.Key.DetectType">metadata
        /// detect type</cref> starting with <paramref name="ecuType">the requested
        /// detect type</paramref> and <cref name="ParameterDescriptions.Key.id">metadata
        /// parameter ID</cref> starting with <paramref name="parameterId">the
        /// requested parameter ID</paramref>.
        /// </returns>
        public string GetParameterDisplayName(int parameterId, int ecuType)
        {
            try
            {
                XmlResource xmlResource = this.XmlResourceDictionary[ResourceKey.ParameterResource];
                
                xmlResource.NavigationBuilder.Clear();
                // Only the en-US entry is read. Both DetectType and id must match on the same Key
                // element.
                xmlResource.NavigationBuilder.AppendFormat("/ParameterCollection/Key[@DetectType=\"{0}\" and @id=\"{1}\"]/Language[@ISOCode=\"en-US\"]", ecuType, parameterId);

                XmlNode node = xmlResource.NavigationNode.SelectSingleNode(xmlResource.NavigationBuilder.ToString());

                // Any failure, including a missing Key or attribute, returns an empty string
                // rather than throwing.
                return node.Attributes[@"value"].Value;
            }
            catch
            {
                // parameters made up for simulation will not be found.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the <cref name="ParameterDescriptions.Language.value">short name</cref> of
        /// the <cref name="UnitDescriptions.Unit">unit</cref> for the <cref
        /// name="UnitDescriptions.Unit.id">unit ID</cref> <paramref name="unitId">the
        /// requested ID</paramref>.
        /// </summary>
        /// <param name="unitId">The requested unit ID.</param>
        /// <exception cref="InvalidDataException">
        /// Throws if <paramref name="unitId">the requested ID</paramref> could not be
        /// found.
        /// </exception>
        /// <returns>
        /// The short name of the <cref name="UnitDescriptions.Unit">unit</cref> for the
        /// <cref name="UnitDescriptions.Unit.id">metadata unit ID</cref> starting with
        /// <paramref name="unitId">the requested unit ID</paramref>.
        /// </returns>
        public string GetUnitShortName(int unitId)
        {
            XmlResource xmlResource = this.XmlResourceDictionary[ResourceKey.UnitsResource];

            xmlResource.NavigationBuilder.Clear();
            // The short and long unit names read the same nested Unit element and differ only in
            // the attribute they take.
            xmlResource.NavigationBuilder.AppendFormat("/UnitCollection/Unit[@id=\"{0}\"]/Unit[@ISOCode=\"en-US\"]", unitId);

            XmlNode xmlNode = xmlResource.NavigationNode.SelectSingleNode(xmlResource.NavigationBuilder.ToString());

            // A missing unit throws NullReferenceException.
            return xmlNode.Attributes[@"ShortName"].Value;
        }

        /// <summary>
        /// Gets the <cref name="ParameterDescriptions.Language.value">long name</cref> of the
        /// <cref name="UnitDescriptions.Unit">unit</cref> for the <cref
        /// name="UnitDescriptions.Unit.id">unit ID</cref> <paramref name="unitId">the
        /// requested ID</paramref>.
        /// </summary>
        /// <param name="unitId">The requested unit ID.</param>
        /// <exception cref="InvalidDataException">
        /// Throws if <paramref name="unitId">the requested ID</paramref> could not be
        /// found.
        /// </exception>
        /// <returns>
        /// The long name of the <cref name="UnitDescriptions.Unit">unit</cref> for the
        /// <cref name="UnitDescriptions.Unit.id">metadata unit ID</cref> starting with
        /// <paramref name="unitId">the requested unit ID</paramref>.
        /// </returns>
        public string GetUnitLongName(int unitId)
        {
            XmlResource xmlResource = this.XmlResourceDictionary[ResourceKey.UnitsResource];

            xmlResource.NavigationBuilder.Clear();
            xmlResource.NavigationBuilder.AppendFormat("/UnitCollection/Unit[@id=\"{0}\"]/Unit[@ISOCode=\"en-US\"]", unitId);

            XmlNode xmlNode = xmlResource.NavigationNode.SelectSingleNode(xmlResource.NavigationBuilder.ToString());

            return xmlNode.Attributes[@"name"].Value;
        }

        /// <summary>
        /// Gets the <cref name="ParameterDescriptions.Language.value">name</cref> of the
        /// <cref name="UnitDescriptions.UnitFamily">unit family</cref> for the <cref
        /// name="UnitDescriptions.UnitFamily.id">unit family ID</cref> <paramref
        /// name="unitFamilyId">the requested ID</paramref>.
        /// </summary>
        /// <exception cref="InvalidDataException">
        /// Throws if <paramref name="unitFamilyId">the requested ID</paramref> could not
        /// be found.
        /// </exception>
        /// <returns>
        /// The name of the <cref name="UnitDescriptions.UnitFamily">unit family</cref> for
        /// the <cref name="UnitDescriptions.UnitFamily.id">metadata unit family
        /// ID</cref> starting with <paramref name="unitFamilyId">the requested unit
        /// family ID</paramref>.
        /// </returns>
        /// <param name="unitFamilyId">Unit family Id.</param>
        public string GetUnitsFamilyName(int unitFamilyId)
        {
            XmlResource xmlResource = this.XmlResourceDictionary[ResourceKey.UnitsResource];
            xmlResource.NavigationBuilder.Clear();
            // Reads the UnitFamily element rather than Unit. The ids of the two element kinds are
            // looked up separately.
            xmlResource.NavigationBuilder.AppendFormat("/UnitCollection/UnitFamily[@id=\"{0}\"]/Unit[@ISOCode=\"en-US\"]", unitFamilyId);
            XmlNode xmlNode = xmlResource.NavigationNode.SelectSingleNode(xmlResource.NavigationBuilder.ToString());
            return xmlNode.Attributes[@"name"].Value;
        }

        /// <summary>
        /// Gets the <cref name="UsagesDescriptions.Usage.name">Usage Name</cref> for the
        /// <cref name="UsagesDescriptions.Usage.id">Usage ID</cref>
        /// <paramref name="usageId">the requested ID</paramref>.
        /// </summary>
        /// <param name="usageId">The requested usage ID.</param>
        /// <param name="ecuType">The type of ecu.</param>
        /// <exception cref="InvalidDataException">
        /// Throws if <paramref name="usageId">the requested ID</paramref> could not be
        /// found.
        /// </exception>
        /// <returns>
        /// The name of the <cref name="UsagesDescriptions.Usage"/> for the <cref
        /// name="UsagesDescriptions.Usage.id">metadata usage ID</cref> starting with
        /// <paramref name="usageId">the requested Usage ID</paramref>.
        /// </returns>
        public string GetUsageName(int usageId, int ecuType)
        {
            XmlResource xmlResource = this.XmlResourceDictionary[ResourceKey.UsagesResource];

            xmlResource.NavigationBuilder.Clear();
            // Both the usage id and the ecu attribute must match, so the same usage id can name
            // different usages per ECU.
            xmlResource.NavigationBuilder.AppendFormat(
                "/UsageCollection/Usage[@id=\"{0}\" and @ecu=\"{1}\"]", usageId, ecuType);

            XmlNode usageNode = xmlResource.NavigationNode.SelectSingleNode(xmlResource.NavigationBuilder.ToString());

            return usageNode.Attributes[@"name"].Value;
        }

        /// <summary>
        /// Gets the localized name of a component resourse.
        /// </summary>
        /// <param name="resourceId">Id of the component resource.</param>
        /// <returns>Localized string.</returns>
        public string GetLocalizedString(int resourceId)
        {
            XmlResource xmlResource = this.XmlResourceDictionary[ResourceKey.StringResources];

            xmlResource.NavigationBuilder.Clear();
            // The id is written without quotes, e.g. [@id=42], so XPath compares it as a number.
            xmlResource.NavigationBuilder.Append(
                @"/LocalizedStringCollection/LocalizedResource[@id=");
            xmlResource.NavigationBuilder.Append(resourceId);
            xmlResource.NavigationBuilder.Append(@"]/Translation[@cultureName=""en-US""]");

            XmlNode xmlNode = xmlResource.NavigationNode.SelectSingleNode(xmlResource.NavigationBuilder.ToString());

            // Unlike the other lookups, a missing resource yields an empty string instead of
            // throwing.
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the
        /// <cref name="ArrayDescriptions.Type.name">English Type Name</cref> for the
        /// <cref name="ArrayDescriptions.array.id">array ID</cref> starting with
        /// <paramref name="arrayId">the requested ID</paramref>.
        /// </summary>
        /// <param name="arrayId">The requested array ID, use '.' notation, i.e., 1 or 1.1 or 1.1.2 or 1.1.2.3.</param>
        /// <exception cref="InvalidDataException">
        /// Throws if <paramref name="arrayId">the requested ID</paramref> could not be
        /// found.
        /// </exception>
        /// <returns>
        /// The English name of the <cref name="ArrayDescriptions.Type"/> for the <cref
        /// name="ArrayDescriptions.array.id">metadata array ID</cref> starting with
        /// <paramref name="arrayId">the requested array ID</paramref>.
        /// </returns>
        public string GetArrayNameInEnglish(int arrayId)
        {
            XmlResource xmlResource = this.XmlResourceDictionary[ResourceKey.ArrayResource];

            xmlResource.NavigationBuilder.Clear();
            xmlResource.NavigationBuilder.AppendFormat(
                "/ArrayCollection/Array[@id=\"{0}\"]/Type/Language[@ISOCode=\"en-US\"]",
                arrayId);

            // Prefers the en-US Language value under Type.
            XmlNode typeNode = xmlResource.NavigationNode.SelectSingleNode(xmlResource.NavigationBuilder.ToString());
            if (null != typeNode)
            {
                return typeNode.Attributes[@"value"].Value;
            }

            // Falls back to the Type element's own name attribute. That call throws if the array
            // itself is missing.
            return this.GetArrayName(arrayId);
        }

        /// <summary>
        /// Gets the <cref name="ParameterDescriptions.Language.value">English
        /// name</cref> for the
        /// <cref name="ParameterDescriptions.Key.DetectType">detect type</cref>
        /// <paramref name="ecuType">the requested detect type</paramref> and
        /// <cref name="ParameterDescriptions.Key.id">parameter id</cref>
        /// <paramref name="parameterId">the requested parameter id</paramref>.
        /// </summary>
        /// <param name="parameterId">The requested parameter ID.</param>
        /// <param name="ecuType">The requested detect type.</param>
        /// <exception cref="InvalidDataException">
        /// Throws if <paramref name="ecuType">the requested detect type</paramref> or
        /// <paramref name="parameterId">the requested parameter ID</paramref> could not
        /// be found.
        /// </exception>
        /// <returns>
        /// The English name of the <cref name="ParameterDescriptions.Language.value">parameter name</cref>
        /// for the <cref name="ParameterDescriptions.Key.DetectType">metadata
        /// detect type</cref> starting with <paramref name="ecuType">the requested
        /// detect type</paramref> and <cref name="ParameterDescriptions.Key.id">metadata
        /// parameter ID</cref> starting with <paramref name="parameterId">the
        /// requested parameter ID</paramref>.
        /// </returns>
        public string GetParameterDisplayNameInEnglish(int parameterId, int ecuType)
        {
            try
            {
            // Builds the same XPath as GetParameterDisplayName.
            XmlResource xmlResource = this.XmlResourceDictionary[ResourceKey.ParameterResource];

            xmlResource.NavigationBuilder.Clear();
            xmlResource.NavigationBuilder.AppendFormat(
                "/ParameterCollection/Key[@DetectType=\"{0}\" and @id=\"{1}\"]/Language[@ISOCode=\"en-US\"]",
                ecuType,
                parameterId);

            XmlNode languageNode = xmlResource.NavigationNode.SelectSingleNode(xmlResource.NavigationBuilder.ToString());
            if (null != languageNode)
            {
                return languageNode.Attributes[@"value"].Value;
            }
            }
            catch
            {
                // Simulation will send invalid parameters
            }

            // Because the fallback runs the same query, a parameter not found here also comes back
            // as an empty string.
            return this.GetParameterDisplayName(parameterId, ecuType);
        }

        /// <summary>
        /// Gets the <cref name="UnitDescriptions.Unit.Unit.ShortName">English abbreviated
        /// form</cref> of the name of the <cref name="UnitDescriptions.Unit">unit</cref>
        /// for the <cref name="UnitDescriptions.Unit.id">unit ID</cref> <paramref
        /// name="unitId">the requested ID</paramref>.
        /// </summary>
        /// <param name="unitId">The requested unit ID.</param>
        /// <exception cref="InvalidDataException">
        /// Throws if <paramref name="unitId">the requested ID</paramref> could not be
        /// found.
        /// </exception>
        /// <returns>
        /// The English abbreviated form of the name of the <cref name="UnitDescriptions.Unit">
        /// unit</cref> for the <cref name="UnitDescriptions.Unit.id">metadata unit
        /// ID</cref> starting with <paramref name="unitId">the requested unit
        /// ID</paramref>.
        /// </returns>
        public string GetUnitShortNameInEnglish(int unitId)
        {
            XmlResource xmlResource = this.XmlResourceDictionary[ResourceKey.UnitsResource];

            xmlResource.NavigationBuilder.Clear();
            xmlResource.NavigationBuilder.AppendFormat("/UnitCollection/Unit[@id=\"{0}\"]/Unit[@ISOCode=\"en-US\"]", unitId);

            XmlNode xmlNode = xmlResource.NavigationNode.SelectSingleNode(xmlResource.NavigationBuilder.ToString());
            // Identical to GetUnitShortName. A missing unit throws NullReferenceException.
            return xmlNode.Attributes[@"ShortName"].Value;
        }
    }
}
