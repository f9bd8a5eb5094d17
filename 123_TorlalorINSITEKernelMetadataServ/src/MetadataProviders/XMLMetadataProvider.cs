using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Collections;
using System.Runtime.CompilerServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System;
using System.IO;
using System.Xml;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders
{
    internal partial class XMLMetadataProvider
    {
        /// <summary>
        /// Static and readonly, so this one list of file names is shared by every provider
        /// instance. Indexed by ResourceKey; an empty name is no file.
        /// </summary>
        private static readonly string[] resourceFileNames =
        {
            string.Empty,
            "Arrays.xml",
            string.Empty,
            "Features.xml",
            "Parameters.xml",
            string.Empty,
            string.Empty,
            "Strings.xml",
            "Units.xml",
            "Usages.xml",
            "Enumerations.xml"
        };
        /// <summary>
        /// Each loaded resource file is stored under a ResourceKey, so one file can be reached
        /// through several keys.
        /// </summary>
        private Dictionary<ResourceKey, XmlResource> resources;
        /// <summary>
        /// Maps enumeration identifiers to the option parameter identifiers they depend on, which
        /// GetToolOptionsParameterId reads.
        /// </summary>
        private Dictionary<int, int> toolOptionsParameterIds;
        private IParameterGroup dynamicEnumerationInfo;

        #region Constructors
        /// <summary>
        /// NoInlining stops the JIT from folding these methods into their callers, so each one
        /// keeps its own stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public XMLMetadataProvider(string xmlResourcesFolderPath, string datapack_xmlresourcefolder, string dynamicEnumXmlPath)
        {
            this.resources = new Dictionary<ResourceKey, XmlResource>();
            this.toolOptionsParameterIds = new Dictionary<int, int>();
            this.dynamicEnumerationInfo = new ParameterGroup(0, new List<int>());

            for (int key = (int)ResourceKey.ArrayResource; key < resourceFileNames.Length; key++)
            {
                if (resourceFileNames[key].Length == 0)
                {
                    continue;
                }
                // A file of the data pack folder is taken before the one of the resources folder.
                string resourceFile = Path.Combine(xmlResourcesFolderPath ?? string.Empty, resourceFileNames[key]);
                if (!string.IsNullOrEmpty(datapack_xmlresourcefolder) && File.Exists(Path.Combine(datapack_xmlresourcefolder, resourceFileNames[key])))
                {
                    resourceFile = Path.Combine(datapack_xmlresourcefolder, resourceFileNames[key]);
                }
                this.LoadResourceFile(resourceFile, null, key, (int)ResourceKey.ArrayResource);
            }

            if (!string.IsNullOrEmpty(dynamicEnumXmlPath) && File.Exists(dynamicEnumXmlPath))
            {
                this.LoadEnumerationFile(dynamicEnumXmlPath);
            }
        }

        /// <summary>
        /// Keeps the resource file under its key; a missing file leaves the key without a resource,
        /// and its lookups give empty texts. The ECU type is not used by these files.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadResourceFile(string resourceFile, string ecuType, int key, int min)
        {
            if (key < min || !File.Exists(resourceFile))
            {
                return;
            }
            this.resources[(ResourceKey)key] = new XmlResource(resourceFile);
        }
        #endregion // Constructors

        #region Accessor methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetArrayName(int arrayId)
        {
            return this.GetText(ResourceKey.ArrayResource, arrayId.ToString());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFeatureName(int featureId)
        {
            return this.GetText(ResourceKey.FeatureResource, featureId.ToString());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetEnumerationDisplayValue(int enumId, int enumRawValue)
        {
            return this.GetText(ResourceKey.ENUM_LOCALIZATION, enumId + ":" + enumRawValue);
        }
        /// <summary>
        /// The display values of an enumeration by raw value; empty when it has none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IDictionary<int, string> GetEnumerationDisplayValues(int enumId)
        {
            Dictionary<int, string> values = new Dictionary<int, string>();
            XmlResource resource;
            if (this.resources.TryGetValue(ResourceKey.ENUM_LOCALIZATION, out resource))
            {
                foreach (KeyValuePair<string, string> value in resource.GetResourceStrings(enumId.ToString()))
                {
                    int rawValue;
                    if (int.TryParse(value.Key, out rawValue))
                    {
                        values[rawValue] = value.Value;
                    }
                }
            }
            return values;
        }
        /// <summary>
        /// The name of the parameter for this ECU type, else its name for every ECU type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetParameterDisplayName(int parameterId, int ecuType)
        {
            string name = this.GetText(ResourceKey.ParameterResource, parameterId + ":" + ecuType);
            return name.Length != 0 ? name : this.GetText(ResourceKey.ParameterResource, parameterId.ToString());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUnitShortName(int unitId)
        {
            return this.GetText(ResourceKey.UnitsResource, unitId.ToString());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUnitLongName(int unitId)
        {
            return this.GetText(ResourceKey.UnitsResource, unitId + ":Long");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUnitsFamilyName(int unitFamilyId)
        {
            return this.GetText(ResourceKey.UnitsResource, "Family:" + unitFamilyId);
        }
        /// <summary>
        /// The unit family a unit belongs to; 0 when the units file does not say.
        /// </summary>
        public int GetUnitFamilyId(int unitId)
        {
            int unitFamilyId;
            return int.TryParse(this.GetText(ResourceKey.UnitsResource, unitId + ":Family"), out unitFamilyId) ? unitFamilyId : 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUsageName(int usageId, int ecuType)
        {
            string name = this.GetText(ResourceKey.UsagesResource, usageId + ":" + ecuType);
            return name.Length != 0 ? name : this.GetText(ResourceKey.UsagesResource, usageId.ToString());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsEnumerationDynamic(int enumerationId)
        {
            return this.toolOptionsParameterIds.ContainsKey(enumerationId);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetToolOptionsParameterId(int enumerationId)
        {
            int parameterId;
            return this.toolOptionsParameterIds.TryGetValue(enumerationId, out parameterId) ? parameterId : 0;
        }

        /// <summary>
        /// Reads the dynamic enumerations, whose values an ECU reports through a tool-options
        /// parameter: &lt;Enumeration id="5" toolOptionsParameterId="1234"/&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadEnumerationFile(string enumFileRoot)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            try
            {
                document.Load(enumFileRoot);
            }
            catch (XmlException e)
            {
                Logger.Log(MessageType.Error, string.Format("Unable to read the dynamic enumerations {0}: {1}", enumFileRoot, e.Message));
                return;
            }
            foreach (XmlElement element in document.SelectNodes("//Enumeration[@id]"))
            {
                int parameterId = int.Parse(element.GetAttribute("toolOptionsParameterId"));
                this.toolOptionsParameterIds[int.Parse(element.GetAttribute("id"))] = parameterId;
                if (!this.dynamicEnumerationInfo.Contains(parameterId))
                {
                    this.dynamicEnumerationInfo.Add(parameterId);
                }
            }
        }
        /// <summary>
        /// The tool-options parameters that the dynamic enumerations are read through.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IParameterGroup GetAllDynamicEnumerationInfo()
        {
            return this.dynamicEnumerationInfo;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetLocalizedString(int resourceId)
        {
            return this.GetText(ResourceKey.StringResources, resourceId.ToString());
        }

        /// <summary>
        /// The text of an identifier in one resource file; empty when there is none.
        /// </summary>
        private string GetText(ResourceKey key, string id)
        {
            XmlResource resource;
            string text = this.resources.TryGetValue(key, out resource) ? resource.GetResourceString(id) : null;
            return text ?? string.Empty;
        }
        #endregion // Accessor methods
    }
}
