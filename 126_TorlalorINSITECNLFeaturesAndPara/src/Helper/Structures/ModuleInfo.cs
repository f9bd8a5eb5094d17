using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures
{
    /// <summary>
    /// Structure containing module information.
    /// </summary>
    public struct ModuleInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleInfo"/> structure.
        /// </summary>
        /// <param name="moduleId">The module identifier.</param>
        /// <param name="detectType">Type of the detect.</param>
        /// <param name="moduleDisplayName">Display name of the module.</param>
        /// <param name="sourceAddress">The source address.</param>
        /// <param name="infoProvider">The INSITE info provider.</param>
        public ModuleInfo(int moduleId, int detectType, string moduleDisplayName, int sourceAddress,
            InfoProvider infoProvider)
        {
            // There is no : this() call here, so C# requires every property to be assigned before
            // the constructor returns; a new property added later must be set in both
            // constructors.
            ModuleId = moduleId;
            DetectType = detectType;
            ModuleDisplayName = moduleDisplayName;
            SourceAddress = sourceAddress;
            // This overload has no market name, so ServiceMarketName is set to an empty string
            // rather than null, letting readers call string members on it without a null check.
            ServiceMarketName = string.Empty;
            InfoProvider = infoProvider;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleInfo"/> structure.
        /// </summary>
        /// <param name="moduleId">The module identifier.</param>
        /// <param name="detectType">Type of the detect.</param>
        /// <param name="moduleDisplayName">Display name of the module.</param>
        /// <param name="sourceAddress">The source address.</param>
        /// <param name="serviceMarketName">The service market name.</param>
        /// <param name="infoProvider">The INSITE info provider.</param>
        public ModuleInfo(int moduleId, int detectType, string moduleDisplayName, int sourceAddress, string serviceMarketName,
            InfoProvider infoProvider)
        {
            // ModuleId and InfoProvider are settable while the other properties are get-only.
            // Because this is a struct, setting either one changes only the copy it is set on.
            ModuleId = moduleId;
            DetectType = detectType;
            ModuleDisplayName = moduleDisplayName;
            SourceAddress = sourceAddress;
            ServiceMarketName = serviceMarketName;
            InfoProvider = infoProvider;
        }

        /// <summary>
        /// Gets the module identifier.
        /// </summary>
        public int ModuleId { get; set; }

        /// <summary>
        /// Gets the type of the detect.
        /// </summary>
        public int DetectType { get; }

        /// <summary>
        /// Gets the display name of the module.
        /// </summary>
        public string ModuleDisplayName { get; }

        /// <summary>
        /// Gets the source address.
        /// </summary>
        public int SourceAddress { get; }

        /// <summary>
        /// Gets the service market name.
        /// </summary>
        public string ServiceMarketName { get; }

        /// <summary>
        /// Gets or sets the information provider.
        /// </summary>
        public InfoProvider InfoProvider { get; set; }
    }
}
