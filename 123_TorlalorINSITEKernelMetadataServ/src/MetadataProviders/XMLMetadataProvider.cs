using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Collections;
using System.Runtime.CompilerServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders
{
    internal partial class XMLMetadataProvider
    {
        /// <summary>
        /// Static and readonly, so this one list of file names is shared by every provider
        /// instance.
        /// </summary>
        private static readonly string[] resourceFileNames;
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

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadResourceFile(string resourceFile, string ecuType, int key, int min)
        {

        }
        #endregion // Constructors

        #region Accessor methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetArrayName(int arrayId)
        {
            return "";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFeatureName(int featureId)
        {
            return "";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetEnumerationDisplayValue(int enumId, int enumRawValue)
        {
            return "";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IDictionary<int, string> GetEnumerationDisplayValues(int enumId)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetParameterDisplayName(int parameterId, int ecuType)
        {
            return "";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUnitShortName(int unitId)
        {
            return "";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUnitLongName(int unitId)
        {
            return "";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUnitsFamilyName(int unitFamilyId)
        {
            return "";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUsageName(int usageId, int ecuType)
        {
            return "";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsEnumerationDynamic(int enumerationId)
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetToolOptionsParameterId(int enumerationId)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadEnumerationFile(string enumFileRoot)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IParameterGroup GetAllDynamicEnumerationInfo()
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetLocalizedString(int resourceId)
        {
            return "";
        }
        #endregion // Accessor methods
    }
}
