using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>Provides access to properties  that define objects inside the parameter metadata.</summary>
	[ComVisible(true)]
	[Guid("A678E2C5-96BD-4C18-B929-799915687B8D")]
	public interface IMetadataServices
	{
		/// <summary>
		///   Gets the collection of objects pertaining to INSITE enumeration
		///   definitions within the parameter metadata.
		///   <remarks>
		///     Retrieves objects associated to INSITE enumeration definitions (e.g.
		///     Table D-1) within the parameter metadata. 
		///     <para>
		///       NOTE: This method does not retrieve objects based on a particular
		///       ecuType nor does it include definitions specified within the
		///       individual single-use ECM program header files. For an efficient way
		///       to retrieve definitions tied to a specified ecuType, use the
		///       Kernel.ParameterDefinitions.GetEnumeration(ecuType, parameterId).
		///     </para>
		///   </remarks>
		/// </summary>
		IEnumerations Enumerations { get; }

		/// <summary>Gets the collection of objects that contain unit definitions (e.g. size width).</summary>
		IUnitDefinitions UnitDefinitions { get; }

		/// <summary>Gets the collection of objects that contain parameter definitions.</summary>
		IParameterDefinitions ParameterDefinitions { get; }

		/// <summary>Gets the collection of objects that contain functional use definitions (usage map definitions).</summary>
		IUsageDefinitions UsageDefinitions { get; }

		/// <summary>Gets the collection of objects that contain parameter array definitions.</summary>
		IArrayDefinitions ArrayDefinitions { get; }

		/// <summary>Gets the collection of objects that contain feature definitions.</summary>
		IFeatureDefinitions FeatureDefinitions { get; }

		/// <summary>
		/// Selects version-specific metadata for one ECU on a connection. Call it before lookups
		/// that depend on that ECU's version.
		/// </summary>
		void SetVersion(int connectionId, int ecuId);

		/// <summary>
		/// Same selection as SetVersion, but for the ECU's phase.
		/// </summary>
		void SetPhase(int connectionId, int ecuId);

		/// <summary>
		///   Validates whether the calibration exists in the PMT or not.
		/// </summary>
		/// <param name="ecuId">Specifies the ECMSerialNumberValue.</param>
		/// <returns>
		///   Returns a True if ECM serial number exist otherwise False.
		/// </returns>
		bool IsECUSupported(string ecuId, double ecmVersion);

        /// <summary>
        /// Maps an ECU type to a detect type. Both are ints, so passing one where the other is
        /// expected still compiles.
        /// </summary>
        int GetDetectTypeForECUType(int ECUType);

        /// <summary>Gets the collection of objects that contain parameter definitions for an ECU.</summary>
        IParameterGroup GetParametersForECU(int detectType);
        /// <summary>
        /// Gets the parameters for Redo FAT, if fat status is set to 12 or 14
        /// </summary>
        Dictionary<int, string> GetConfigParametersForFAT();

        /// <summary>
        /// Array counterpart of GetParametersForECU, keyed by detect type.
        /// </summary>
        IParameterGroup GetArraysForECU(int detectType);

		/// <summary>
		/// Returns every simulator known to the metadata, independent of any connection.
		/// </summary>
		ISimulatorInformations GetAllSimulators();

		/// <summary>
		/// Depends on the connected ECU, so it needs both connectionId and ecuId.
		/// </summary>
		ISpecialFeatureInformations GetSupportedSpecialFeatures(int connectionId, int ecuId);

        /// <summary>
        /// Depends on the connected ECU. GetSupportedDiagnosticTestsForSystem covers a whole
        /// connection instead.
        /// </summary>
        IDiagnosticTestInformations GetSupportedDiagnosticTests(int connectionId, int ecuId);

        /// <summary>
        /// Printable features for one ECU on a live connection.
        /// </summary>
        IPrintableFeatureInformations GetSupportedPrintableFeatures(int connectionId, int ecuId);

        /// <summary>
        /// Takes no arguments, because template printing is not tied to a connection.
        /// </summary>
        IPrintableFeatureInformations GetSupportedTemplatePrintableFeatures();

        /// <summary>
        /// Keyed by ECU type and fault code. The same fault code can map to different information
        /// for different ECU types.
        /// </summary>
        IFaultInformation GetFaultInformation(int ECUType, int faultCode);

        /// <summary>
        /// Returns parameter IDs, not values, so read the enumeration information through a data
        /// service.
        /// </summary>
        IParameterGroup GetDynamicEnumerationInfo();

        /// <summary>
        /// Classifies one raw value of one enumeration parameter for a given ECU and connection.
        /// The raw value is passed as a string.
        /// </summary>
        EnumerationValueType GetEnumerationValueType(int ecuId, int ecuType, int connectionId, int parameterID, string rawValue);

        /// <summary>
        /// Provides paths such as the temporary PCFG file location.
        /// </summary>
        IMetadataPathsProvider MetadataPathsProvider { get; }

		/// <summary>
		/// Get the map data based on the detect type.
		/// </summary>
		/// <param name="detectType">
		/// Specifies the detect type of the engine
		/// </param>
		/// <returns>Map Data for the given detect type</returns>
		string GetMapData(int detectType, int mapId);

        /// <summary>
        /// Get the module Type associated with the device.
        /// </summary>
        /// <param name="systemType">
        /// Specifies the device system type
        /// </param>
        /// <returns>Device Module Type</returns>
        int GetModuleType(int systemType);

        /// <summary>
        /// The defaults (-1 and the empty string) are compiled into each caller. Changing them
        /// affects only callers built after the change.
        /// </summary>
        IECUInformation GetECUInformation(string ecuId, long calibrationSoftwareVersion = -1, string ecmPhase = "");

		/// <summary>
		/// Gets product module id for each TIS Applications for given connectionId and ECU id.
		/// </summary>
		/// <param name="connectionId">Connection Id of the module.</param>
		/// <param name="ecuId">ECU Id of the module.</param>
		IList<int> GetSupportedTISIds(int connectionId, int ecuId);

		/// <summary>
		/// To retrieve INSITE product parameters (markettingnames, module type and system type) for given module type 
		/// </summary>
		/// <param name="ecuProperties">module type</param>
		/// <returns>INSITE product parameters</returns>
		IProductInformation GetProductInformation(IECUProperties ecuProperties);

        /// <summary>
        /// Get the Product metadata from the PCFG based on the module and system type.
        /// </summary>
        IProductInformation GetProductInformation(int ecuType, int systemType=0);

        /// <summary>
        /// Looks up a display string by resource ID, the same kind of ID as
        /// ISpecialFeatureInformation.ResourceId.
        /// </summary>
        string GetLocalizedString(int resourceId);

        /// <summary>
        /// Retrieves the TripParameters from TripParametersInformation.xml for the particular Detect Type and Feature ID
        /// </summary>
        /// <param name="detectType">Detect type</param>
        /// <param name="featureID">Feature Id</param>
        List<string> GetTripParameters(long detectType, int featureID);

        /// <summary>
        /// Takes a string product ID, not a numeric ECU type.
        /// </summary>
        bool IsProductIdSupported(string productId);

        /// <summary>
        /// Mtehod to get the marketting name for a given ECM object.
        /// </summary>
        string GetServiceECMMarkettingName(int connectionId, int id, int sourceAddress);

        /// <summary>
        /// Connection-wide form of GetSupportedDiagnosticTests. It takes no ecuId.
        /// </summary>
        IDiagnosticTestInformations GetSupportedDiagnosticTestsForSystem(int connectionId);

        /// <summary>
        /// Queried by product ID, like IsMultiModule.
        /// </summary>
        bool IsParent(string productId);

        /// <summary>
        /// Returns all mux parameter definitions, with no filtering by ECU or connection.
        /// </summary>
        IList<ISAEJ1939MuxParameterDefinition> GetSAEJ1939MuxParameters();

        /// <summary>
        /// Queried by product ID.
        /// </summary>
        bool IsMultiModule(string productId);

        /// <summary>
        /// Always returns English, regardless of the current UI language. The result depends on
        /// ecuType as well as the parameter ID.
        /// </summary>
        string  GetParameterDisplayNameInEnglish(int parameterId, int ecuType);
        /// <summary>
        /// English name looked up by array ID alone.
        /// </summary>
        string GetArrayNameInEnglish(int arrayId);

        /// <summary>
        /// Reverse of GetPCFGParameterID, mapping ID to name.
        /// </summary>
        string GetPCFGParameterName(int paramaterID);

        /// <summary>
        /// Reverse of GetPCFGParameterName, mapping name to ID.
        /// </summary>
        int GetPCFGParameterID(string parameterName);

        /// <summary>
        /// Unit of a parameter as stored in the PCFG.
        /// </summary>
        string GetPCFGParameterUnit(int parameterID);

        /// <summary>
        /// Version of the loaded PCFG, returned as a string.
        /// </summary>
        string GetPCFGVersionValue();
        /// <summary>
        /// Always returns the English short name, like the other "InEnglish" lookups.
        /// </summary>
        string GetUnitShortNameInEnglish(int unitId);

        /// <summary>
        /// Returns whether the data-pack fault XML was loaded.
        /// </summary>
        bool LoadDataPackFaultInfoXml();
        /// <summary>
        /// Maps names to IDs, the inverse direction of GetConfigParametersForFAT, which maps IDs to
        /// strings.
        /// </summary>
        Dictionary<string, int> GetConfigParameterIDsForFAT();

        /// <summary>
        /// Connection-wide form of GetSupportedSpecialFeatures. It takes no ecuId.
        /// </summary>
        ISpecialFeatureInformations GetSupportedSpecialFeaturesForSystem(int connectionId);

        /// <summary>
        /// Overload that returns a string module type. The int overload GetModuleType(int) returns
        /// a number from a system type, so the two results are not interchangeable.
        /// </summary>
        string GetModuleType(string productId, string ecuName, long harnessKeyInstance);

        /// <summary>
        /// Each of these per-tool lookups returns the eligible fault codes as a single string, not
        /// a list.
        /// </summary>
        string GetARAFaultCodesEligibleTodisplayPopup();

        /// <summary>
        /// Same return shape as the other "EligibleTodisplayPopup" lookups.
        /// </summary>
        string GetAPTFaultCodesEligibleTodisplayPopup();

        /// <summary>
        /// Same return shape as the other "EligibleTodisplayPopup" lookups.
        /// </summary>
        string GetCBDTFaultCodesEligibleTodisplayPopup();

        /// <summary>
        /// Same return shape as the other "EligibleTodisplayPopup" lookups.
        /// </summary>
        string GetNSSTFaultCodesEligibleTodisplayPopup();

        /// <summary>
        /// Same return shape as the other "EligibleTodisplayPopup" lookups.
        /// </summary>
        string GetDSOHFaultCodesEligibleTodisplayPopup();

        /// <summary>
        /// Same as the three-argument overload, without ecuName.
        /// </summary>
        string GetModuleType(string productId, long harnessKeyInstance);
        /// <summary>
        /// Takes the product ID read from an image, not from a live ECU.
        /// </summary>
        IProductInformation GetProductInformationForGuidanzImage(string ImageProductId, long harnessKeyInstance);

        /// <summary>
        /// Checks an engine program name passed as a string.
        /// </summary>
        bool IsMY21EngineProgram(string EngineProgram);

        /// <summary>
        /// Returns a dictionary keyed by int with string values.
        /// </summary>
        Dictionary<int, string> GetPGNDMInformation();

        /// <summary>
        /// The file name of the metadata database in use.
        /// </summary>
        string GetFileName();
    }
}
