/*
 * Loads localized XML resources for the metadata provider. The constructor copies each resource
 * file from the datapack folder into the resource folder and wraps the copy in an XmlResource,
 * keyed by the file's position cast to ResourceKey. GetEnumerationDisplayValues reads the enum
 * localization resource, takes the entries whose keys start with the enum id, and maps the number
 * after the colon to its display text. The other name lookups here return null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.XPath;
using Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;


namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    internal partial class XMLMetadataProvider
    {
        #region fields

        /// <summary>
        /// The position in this array is the value cast to ResourceKey in the constructor, so the
        /// entries must stay in ResourceKey order.
        /// </summary>
        private static readonly string[] xmlResourceFiles = new string[] { "", "", "", "", "", "", "", "", "", "" };
        /// <summary>
        /// Holds one entry per loaded position, set to null when the copy or the wrapping failed.
        /// </summary>
        private Dictionary<ResourceKey, XmlResource> xmlResources = new Dictionary<ResourceKey, XmlResource>();
        #endregion

        #region methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public XMLMetadataProvider(string xmlResourcesFolderPath, string datapack_xmlresourcefolder)
        {
            string file = "";
            // The loop starts at 1, so the entry at position 0 is neither copied nor added to
            // xmlResources.
            for (int i = 1; i < XMLMetadataProvider.xmlResourceFiles.Length; i++)
            {
                // Plain string concatenation, so each folder path must end with a separator for
                // the result to name a file inside that folder.
                file = xmlResourcesFolderPath + XMLMetadataProvider.xmlResourceFiles[i];
                try
                {
                    // Passing true overwrites a copy that is already there; XmlResource then
                    // parses the copy in the background, so the constructor does not wait for
                    // parsing.
                    System.IO.File.Copy(datapack_xmlresourcefolder + XMLMetadataProvider.xmlResourceFiles[i], file, true);

                    this.xmlResources[(ResourceKey)i] = new XmlResource(file);
                }
                catch (Exception e)
                {
                    // log error
                    Logger.Log(string.Format("Unable to create xml resource for file {0}, cause: {1}", file, e.Message), MessageType.Error);
                    // A failed position still gets an entry holding null, so TryGetValue finds it,
                    // and lookups must also check for null.
                    this.xmlResources[(ResourceKey)i] = null;
                }
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InstantiateMetadataProviderConstants(string solutionMetadataXmlPath, string datapacks_NetResourcesPath, int mapId, int solutionMapId)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetArrayName(int arrayId)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFeatureName(int featureId)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetEnumerationDisplayValue(int enumId, int enumRawValue)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IDictionary<int, string> GetEnumerationDisplayValues(int enumId)
        {
            Dictionary<int, string> enumerationValues = new Dictionary<int, string>();
            XmlResource xmlResource;
            // A missing key and a null resource both give an empty dictionary, not null.
            if (xmlResources.TryGetValue(ResourceKey.ENUM_LOCALIZATION, out xmlResource) && xmlResource != null)
            {
                // GetResourceStrings blocks until the file's background read ends and returns null
                // when no key matches, which is why the result is checked.
                Dictionary<string, string> strings = xmlResource.GetResourceStrings(enumId.ToString());
                if (strings != null)
                {
                    foreach (KeyValuePair<string, string> entry in strings)
                    {
                        // Matched keys have exactly two colon-separated parts, so index 1 exists;
                        // for example, key "12:3" with text "Low" gives entry 3 → "Low". A
                        // non-numeric second part makes Convert.ToInt32 throw FormatException,
                        // which is not caught here.
                        int enumvalue = Convert.ToInt32(entry.Key.Split(':')[1]);
                        // Assigning through the indexer means that if "12:3" and "12:03" both
                        // parse to 3, the one enumerated later wins.
                        enumerationValues[enumvalue] = entry.Value;
                    }
                }
            }
            return enumerationValues;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetParameterDisplayName(int parameterId, int ecuType)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUnitShortName(int unitId)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUnitLongName(int unitId)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUnitsFamilyName(int unitFamilyId)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUsageName(int usageId, int ecuType)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetLocalizedString(int resourceId)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetArrayNameInEnglish(int arrayId)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetParameterDisplayNameInEnglish(int parameterId, int ecuType)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUnitShortNameInEnglish(int unitId)
        {
            return null;
        }

        #endregion
    }
}
