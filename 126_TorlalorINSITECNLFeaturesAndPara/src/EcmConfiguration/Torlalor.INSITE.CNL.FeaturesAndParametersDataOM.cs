using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace EcmConfiguration
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Writes a group of values to one module and reports back a collection of strings.
    /// </summary>
    internal interface IDataWriter
    {
        /// <summary>
        /// Releases the writer; the name keeps its spelling because implementers must match it
        /// exactly.
        /// </summary>
        void UnInitilize();

        /// <summary>
        /// writeData is keyed by string; the returned collection is produced per call.
        /// </summary>
        Collection<string> WriteGroup(int moduleId, Dictionary<string, object> writeData);
    }
}

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    namespace Helper.Enums
    {
        using System;
        using System.Collections.Generic;
        using System.Linq;
        using System.Runtime.InteropServices;

        /// <summary>
        /// Defines the log categories used by the Features and Parameters data om.
        /// </summary>
        public enum LogCategory
        {
            /// <summary>
            /// None is 0, so a default LogCategory means no category.
            /// </summary>
            None,
            FeaturesAndParametersDataOM,
            PopulationHelper,
            Module,
            Modules,
            Feature,
            Features,
            EmptyBucketFeature,
            EnumerableFeature,
            SubFeature,
            EmptyBucketSubFeature,
            EnumerableSubFeature,
            SubFeatures,
            Parameter,
            EnumerableParameter,
            Parameters,
            FeatureExclusiveFeature,
            FeatureExclusiveSubFeature,
            FeatureExclusiveParameter,
            DBHelper,
            DBDataReader,
            EcmDataWriter,
            EcmDataReader,
            FnPComparator,
            GroupReadHelper,
            InfoProvider,
            InfoProviderManager,
            ParameterCache
        }

        ///<summary>
        /// Defines the logger options available when logging F&P events.
        ///</summary>
        public enum LoggerOption
        {
            LogToDebugger,
            LogToFile,
            LogToConsole
        }

        public enum DataSource
        {
            /// <summary>
            /// Values are explicit, so callers that persist or compare the raw number stay valid if
            /// members are reordered.
            /// </summary>
            ECM = 0,
            ICL = 1,
            DataObjectModel = 2
        }

        /// <summary>
        /// Defines the unique feature identifiers for the optional features supported by ECM.
        /// </summary>
        [Guid("4EAF0C82-0116-4F4A-835C-FF4D54DEE450")]
        [ComVisible(true)]
        public enum FeatureIdentifier
        {
            /// <summary>
            /// All is -1 so it cannot collide with a real feature identifier; the defined
            /// identifiers are positive.
            /// </summary>
            All = -1,

            /// <summary>
            /// The system IDDataPlate GTIS45 feature identifier
            /// </summary>
            SystemIDDataPlateGTIS45 = 3429,
            /// <summary>
            /// The system IDDataPlate pre GTIS45 feature identifier
            /// </summary>
            SystemIDDataPlatePreGTIS45 = 56,
        }

        public enum FeatureObjectType
        {
            /// <summary>
            /// Only Generic has an explicit value; the rest follow in declared order, so inserting
            /// a member renumbers those after it.
            /// </summary>
            Generic = 0,
            Enumerable,
            FeatureExclusive,
            EmptyBucket
        }

        [Guid("CA775E4F-E443-4EC2-858B-D5DB39628ED0")]
        [ComVisible(true)]
        public enum MapId
        {
            /// <summary>
            /// FnPMapId is pinned to 1, so TripInfoMapId takes 2 and neither member maps to 0, the
            /// default of an uninitialised MapId.
            /// </summary>
            FnPMapId=1,
            TripInfoMapId
        }

        [Guid("F031FDB0-AFA4-4958-B382-9C61B6F2AB85")]
        [ComVisible(true)]
        public enum FnPValueType
        {
            /// <summary>
            /// These values are fixed and COM visible, so existing members must keep their numbers;
            /// new types should take the next unused value after 17.
            /// </summary>
            None = 0,
            Numeric = 1,
            Long = 2,
            Double = 3,
            Float = 4,
            String = 5,
            RealTime = 6,
            RealDate = 7,
            NaturalNumber = 8,
            Binary = 9,
            List = 10,
            Reset = 11,
            Default = 12,
            Unknown = 13,
            HHHHHHMM = 14,
            MMSS = 15,
            HHHHHHMMSS = 16,
            DateTime = 17
        }

        public enum GtisAccess_GTIS45
        {
            /// <summary>
            /// The two GTIS access enums number their states differently; ReadOnly is 0 here but 1
            /// in GtisAccess_PreGTIS, so a raw value must be read with the enum matching the
            /// feature generation.
            /// </summary>
            ReadOnly = 0,
            Writable = 1,
            Error = 2
        }

        public enum GtisAccess_PreGTIS
        {
            /// <summary>
            /// Inaccessible is 0, so an unset or default value reads as Inaccessible.
            /// </summary>
            Inaccessible = 0,
            ReadOnly = 1,
            DisableReadWrite = 2,
            EnableReadWrite = 3,
            Error = 4
        }

        public enum ParameterObjectType
        {
            /// <summary>
            /// Implicit numbering starts from Generic at 0; inserting a member renumbers the ones
            /// after it.
            /// </summary>
            Generic = 0,
            Enumerable,
            FeatureExclusive
        }
        /// <summary>
        /// Specifies the order in which we need to sort.
        /// </summary>
        [Guid("D294379C-A503-4000-929B-890AC83DFAD7")]
        [ComVisible(true)]
        public enum SortOrder
        {
            /// <summary>
            /// Ascending is 0, so a default SortOrder sorts ascending.
            /// </summary>
            Ascending = 0,
            Descending
        }

        /// <summary>
        /// Specifies the attritbute that is used in sorting the collections.
        /// </summary>
        public enum SortBy
        {
            /// <summary>
            /// ParameterName is 0, so a default SortBy sorts by name.
            /// </summary>
            ParameterName = 0,
            ParameterIdentifier
        }

        public enum SubFeatureObjectType
        {
            /// <summary>
            /// Implicit numbering from 0; Dummy sits at 2, so FeatureExclusive and EmptyBucket do
            /// not line up with the same names in FeatureObjectType.
            /// </summary>
            Generic = 0,
            Enumerable,
            Dummy,
            FeatureExclusive,
            EmptyBucket
        }

        /// <summary>
        /// Specifies the type of parameter that is being read from an ECM
        /// </summary>
        public enum ParamType
        {
            /// <summary>
            /// ParamType has no explicit values, so inserting a member shifts every later number;
            /// it is also ordered differently from FnPValueType, so the two cannot be cast into
            /// each other.
            /// </summary>
            Long,
            Double,
            Float,
            String,
            RealTime,
            Binary,
            List,
            Numeric,
            None
        }

        /// <summary>
        /// Used to define parameter usage types to determine the limits override logic.
        /// </summary>
        [Guid("7C177C92-3DFA-40E9-9561-ADD70F6D0CA8")]
        [ComVisible(true)]
        public enum UsageType
        {
            None = 0,
            /// <summary>
            /// Members are listed out of numeric order and their values are fixed, so the declared
            /// order must not be relied on; AdjustableSubFeaturesAndParameters is 3 while
            /// AdjustableFeatures is 4.
            /// </summary>
            AdjustableFeatures = 4,
            AdjustableSubFeaturesAndParameters = 3,
            ResetParameters = 14,
            OEMProtectedParameters = 23,
            OEM2ProtectedParameters = 34,
            RSGRParameters = 35,
            GHGIdleShutDownParameters = 36,
            GHGVehicleSpeedLimiterParameters = 37,
            GHGPowertrainParameters = 38,
            GHGLowIdleParameters = 39,
            /// <summary>
            /// A parameter that gives other parameters their upper or lower limit.
            /// </summary>
            LimitUpperBound,
            LimitLowerBound
        }

        public enum TooltipDependencyType
        {
            /// <summary>
            /// Names which limit or blocked state a tooltip depends on.
            /// </summary>
            MinValueDependency,
            MaxValueDependency,
            ReadOrWriteBlockedDependency
        }

        /// <summary>
        /// Which limit of an element is meant.
        /// </summary>
        public enum LimitType
        {
            Min,
            Max
        }
    }

    namespace Helper.Interfaces
    {
        using System;
        using System.Collections.Generic;
        using System.Linq;
        using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Delegates;
        using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
        using System.Collections.ObjectModel;
        using System.Runtime.InteropServices;
        using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;

        /// <summary>
        /// Defines an interface for active data objects.
        /// </summary>
        public interface IDataReader
        {
            /// <summary>
            /// Clears the contents of the desired value.
            /// </summary>
            void ClearDesiredValue(string parameterId);

            /// <summary>
            /// Uninitializes the datareader.
            /// </summary>
            void UnInitilize();

            /// <summary>
            /// Reads Data as group
            /// </summary>
            /// <param name="parameterIds">List of Parameters</param>
            ///  <param name="readFromECM">Flag to indicate either refresh the data from ECM/View.</param>
            void ReadGroup(List<string> parameterIds, bool readFromECM);

            /// <summary>
            /// Reads the GTIS States data as a group.
            /// </summary>
            /// <param name="parameterIds">List of Parameter ids.</param>
            /// <param name="readFromECM">Flag to indicate either data should be read from ECM or local.</param>
            void ReadGroupForGTIS(List<string> parameterIds, bool readFromECM);

            /// <summary>
            /// Selects the module that later per-parameter reads apply to, so it should be called
            /// before reading a different module.
            /// </summary>
            void SetActiveModule(int moduleId);

            /// <summary>
            /// Chooses where later reads come from: the controller, ICL or the data object model.
            /// </summary>
            void SetDataSource(DataSource ds);

            /// <summary>
            /// Reads token id from ECM.
            /// </summary>
            void ReadParameter(string parameterId, bool readFromECM);

            /// <summary>
            /// Sets the Desired value for the token id.
            /// DesiredValue here can be any enumeration, string or numeric real value.
            /// </summary>
            void SetDesiredValue(string parameterId, object desiredValue, FnPValueType valueType);
            /// <summary>
            /// Returns the raw desired value of an enable parameter as an integer rather than a
            /// display string.
            /// </summary>
            int GetEnableParameterRawDesiredValue(string parameterId);
            #region Properties
            /// <summary>
            /// Number of modules currently connected.
            /// </summary>
            int ConnectedModulesCount
            {
                get;
            }

            /// <summary>
            /// Read and write detect type shared with the module model.
            /// </summary>
            int DetectType
            {
                get;
                set;
            }

            /// <summary>
            /// Returns display format of a parameter with number of decimal places
            /// </summary>
            /// <param name="parameterId">Parameter Id</param>
            /// <returns>returns format <example>"{0:f0}"</example></returns>
            string GetDisplayFormat(int parameterId);

            /// <summary>
            /// System name reported by the controller.
            /// </summary>
            string SystemName
            {
                get;
            }
            #endregion

            #region Methods
            /// <summary>
            /// Returns Display value of a token id.
            /// </summary>
            string ReadDisplayValue(string parameterId);

            /// <summary>
            /// Reads the Feature name.
            /// </summary>
            string ReadFeatureName(string featureId);

            /// <summary>
            /// Returns the GTIS Enable value for a given enable token id.
            /// </summary>
            string ReadGtisValue(string parameterId);

            /// <summary>
            /// Reads the name of a parameter by its string id.
            /// </summary>
            string ReadParameterName(string parameterId);

            /// <summary>
            /// Reads the unformatted value, as opposed to ReadDisplayValue.
            /// </summary>
            string ReadRawValue(string parameterId);

            /// <summary>
            /// Blocked and writable states are read separately; a writable parameter can still be
            /// write blocked.
            /// </summary>
            bool ReadIsReadBlocked(string parameterId);

            bool ReadIsWritable(string parameterId);

            bool ReadIsWriteBlocked(string parameterId);
            
            /// <summary>
            /// Flag consulted before adjustments; the member name keeps its spelling because
            /// implementers must match it.
            /// </summary>
            bool IsAdujstmentAllowed
            {
                get;
                set;
            }

            /// <summary>
            /// Tells whether the controller supports feature exclusivity before its data is
            /// requested.
            /// </summary>
            bool IsFeatureExclusivityFeatureSupported();

            /// <summary>
            /// Checks a parameter against one UsageType, which drives the limits override logic.
            /// </summary>
            bool TokenHasUsage(string parameterId, UsageType usage);

            /// <summary>
            /// Returns the limit values of a parameter.
            /// </summary>
            TokenLimitValue ReadLimitValue(string parameterId);

            /// <summary>
            /// The element is passed so the blocked state can be tied to the element being
            /// refreshed.
            /// </summary>
            TokenBlockedState ReadBlockedState(string parameterId, bool readFromECM, IFnPElement fnpElement);

            /// <summary>
            /// Returns the current value of a parameter.
            /// </summary>
            TokenValue ReadValue(string parameterId);

            /// <summary>
            /// Maps enumeration display names to their numeric values.
            /// </summary>
            System.Collections.Generic.Dictionary<string, double> GetEnumerationValue(string parameterId);

            /// <summary>
            /// Gets all the feature exclusive parameter data. Populated data also includes the states
            /// of each of its children.
            /// </summary>
            Dictionary<int, List<FeatureExclusivityInfo>> GetFeatureExclusivityParameterData();

            /// <summary>
            /// Reads the options modules information
            /// </summary>
            /// <returns>Options modules will be returned if they are connected.</returns>
            List<ModuleInfo> ReadModuleInfo();

            /// <summary>
            /// Reads the smart device.
            /// </summary>
            List<ModuleInfo> ReadSmartDeviceInfo();

            /// <summary>
            /// Returns valuetype associated with a token id.
            /// </summary>
            FnPValueType ReadValueType(string parameterId);

            /// <summary>
            /// Reads the write dependencies for a list of parameters in one group call.
            /// </summary>
            void ReadGroupWriteDependencies(IList<string> parameterIds, bool readFromECM);

            /// <summary>
            /// Reads the identification of the active module (part numbers, retail and marketing
            /// names) by the keys of Constants.
            /// </summary>
            Dictionary<string, string> ReadSourceSection();

            /// <summary>
            /// Tells whether the parameter is locked at the GTIS level.
            /// </summary>
            bool ReadIsGtisLocked(string parameterId);

            /// <summary>
            /// Tells whether the reader reads a template rather than a module.
            /// </summary>
            bool IsDataReaderForTemplate();

            #endregion
        }

        /// <summary>
        /// Implemented by elements whose values come from an enumeration.
        /// </summary>
        public interface IEnumerableFnPElement
        {
            /// <summary>
            /// Keys are display texts and values are the numbers sent to the controller.
            /// </summary>
            Dictionary<string, double> GetEnumerationInfo();
            /// <summary>
            /// Converts a display text back to its numeric value.
            /// </summary>
            double GetEnumForDisplayValue(string value);

        }

        /// <summary>
        /// Base for features and sub-features, which carry GTIS and enable identifiers as well as
        /// the common element members.
        /// </summary>
        [Guid("00FB5D77-FCB4-4341-8823-9ABF839E3548")]
        [ComVisible(true)]
        public interface IFeatureElement : IFnPElement
        {
            #region Properties

            /// <summary>
            /// Id of the GTIS token tied to this element.
            /// </summary>
            int GtisId
            {
                get;
            }

            /// <summary>
            /// GTIS value as returned for the enable token.
            /// </summary>
            string GtisValue
            {
                get;
            }

            /// <summary>
            /// Id of the enable token that switches this element on or off.
            /// </summary>
            int EnableId
            {
                get;
            }

            #endregion
        }

        ///<summary>
        /// Defines feature exclusivity element.
        ///</summary>
        public interface IFeatureExclusiveElement
        {
            /// <summary>
            /// Exclusivity data for a single element.
            /// </summary>
            FeatureExclusivityInfo GetFeatureExclusivityInfo { get; }
        }
        /// <summary>
        /// Holds the exclusivity data as a list that can be replaced.
        /// </summary>
        public interface IFeatureExclusiveFnPElement
        {
            List<FeatureExclusivityInfo> FeatureExclusivityInfo { get; set; }
        }

        /// <summary>
        /// Defines the common properties and operations for the F&P elements.
        /// </summary>
        [Guid("038301D0-682A-4E71-9F14-7B560F64C7D9")]
        [ComVisible(true)]
        public interface IFnPElement
        {
            #region Properties

            /// <summary>
            /// Module this element belongs to; ids are only unique within one module.
            /// </summary>
            int ModuleId
            {
                get;
            }

            int Id
            {
                get;
            }

            string Name
            {
                get;
            }

            /// <summary>
            /// Value holds the current value, OriginalValue the value before edits and DesiredValue
            /// the pending edit.
            /// </summary>
            string Value
            {
                get;
                set;
            }

            string OriginalValue
            {
                get;
                set;
            }

            string DesiredValue
            {
                get;
                set;
            }

            /// <summary>
            /// Tells how Value, MinValue and MaxValue are to be interpreted.
            /// </summary>
            FnPValueType ValueType
            {
                get;
            }

            string Unit
            {
                get;
            }

            /// <summary>
            /// Limits are strings so they can follow the value type.
            /// </summary>
            string MaxValue
            {
                get;
            }

            string MinValue
            {
                get;
            }

            /// <summary>
            /// Ids of the parameters that supply the limits when they are not fixed.
            /// </summary>
            int MaxLimitParameterID
            {
                get;
                set;
            }

            int MinLimitParameterID
            {
                get;
                set;
            }

            /// <summary>
            /// Blocked, writable, locked and GTIS locked are separate states checked independently.
            /// </summary>
            bool ReadBlocked
            {
                get;
            }

            bool WriteBlocked
            {
                get;
            }

            bool Writable
            {
                get;
            }

            bool Locked
            {
                get;
            }

            bool GtisLocked
            {
                get;
            }

            /// <summary>
            /// Not exposed to COM because ReadOnlyCollection of string is not marshalled.
            /// </summary>
            [ComVisible(false)]
            ReadOnlyCollection<string> ImpactedParameters
            {
                get;
            }

            /// <summary>
            /// Full name of the element.
            /// </summary>
            string FullName
            {
                get;
            }

            /// <summary>
            /// Gets the update callback.
            /// </summary>
            UpdateDataCallback UpdateCallback
            {
                get;
            }
            #endregion

            #region Methods

            /// <summary>
            /// Checks whether this element has one usage type.
            /// </summary>
            bool HasUsage(UsageType type);

            /// <summary>
            /// Checks whether the proposed value is accepted for editing.
            /// </summary>
            bool IsEditable(string newValue);

            /// <summary>
            /// Clears the pending edit for the given token.
            /// </summary>
            void ClearDesiredValue(int tokenId);

            /// <summary>
            /// updateBucket also refreshes the containing bucket; readFromECM chooses a fresh read
            /// or the local view.
            /// </summary>
            void RefreshElement(bool updateBucket, bool readFromECM);
            #endregion

            /// <summary>
            /// Format string with the number of decimal places, such as "{0:f0}".
            /// </summary>
            string DisplayFormat
            {
                get;
            }

            /// <summary>
            /// Unformatted value as opposed to the display value.
            /// </summary>
            string RawValue
            {
                get;
            }

            /// <summary>
            /// Raw value read from ECM.
            /// </summary>
            string MinRawValueForLimit
            {
                get;
            }
            /// <summary>
            /// Raw value read from ECM
            /// </summary>
            string MaxRawValueForLimit
            {
                get;
            }
        }
    }
}

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Delegates;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;

    /// <summary>
    /// Defines the functionalities on the feature data model.
    /// </summary>
    [Guid("B5DBC3A8-E58E-47ED-8701-B00823C72460")]
    [ComVisible(true)]
    public interface IFeature : IFeatureElement
    {
        #region Properties

        /// <summary>
        /// Get a reference to the corresponding Lowvl implementation of the associated module.
        /// </summary>
        IModule ParentModule
        {
            get;
        }

        /// <summary>
        /// Sub-features under this feature.
        /// </summary>
        ISubFeatures SubFeatures
        {
            get;
        }

        #endregion
    }
}

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;

    /// <summary>
    /// Collection of features in a module, indexed from 0.
    /// </summary>
    [Guid("E62ADB4C-4BA7-43DF-830A-792B4A6E3CE5")]
    [ComVisible(true)]
    public interface IFeatures
    {
        #region Properties

        /// <summary>
        /// Number of features exposed by a module.
        /// </summary>
        int Count
        {
            get;
        }

        /// <summary>
        /// Gets a feature given its global 0-based index.
        /// </summary>
        IFeature this[int index]
        {
            get;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds feature info to the collection.
        /// </summary>
        [ComVisible(false)]
        IFeature Add(FeatureInfo featureInfo);

        /// <summary>
        /// Sorts the Feature collection.
        /// </summary>
        /// <param name="sortOrder">Specifies whether the sorting should be in Ascending or Descending order.</param>
        /// <param name="sortByAttrib">Specifies the attribute on which the sorting should happen on.</param>
        [ComVisible(false)]
        void SortFeatureRecords(SortOrder sortOrder, SortBy sortByAttrib);

        #endregion
    }
}

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Delegates;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;

    /// <summary>
    /// Defines the interface that is responsible for fetching all the information from ECM and sending it to ECMCQView to display
    /// and for building the updated parameter list that needs to be written to ECM
    /// </summary>
    [Guid("3940F60A-E148-4C91-AB5B-7B74A5056D14")]
    [ComVisible(true)]
    public interface IFeaturesAndParametersDataOM
    {
        #region Properties

        /// <summary>
        /// Gets the ECM system name.
        /// </summary>
        string SystemName
        {
            get;
        }

        /// <summary>
        /// Gets the modules in the current DataOM
        /// </summary>
        IModules Modules
        {
            get;
        }

        /// <summary>
        /// Gets the smart device modules.
        /// </summary>
        IModules SmartDevices
        {
            get;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Refreshes the DataOM.
        /// </summary>
        /// <param name="readFromECM">Flag to indicate either read from ECM or ICL.</param>
        void RefreshDataOM(bool readFromECM);

        /// <summary>
        /// Refreshes the module.
        /// </summary>
        void RefreshModule(int selectedModuleID, bool readFromECM);

        /// <summary>
        /// Populates the DataOM with all the information associated with the specified feature identifier from the connected ECM.
        /// </summary>
        /// <param name="featureId">The feature Id.</param>
        void PopulateData(FeatureIdentifier featureId);

        /// <summary>
        /// Populates the DataOM with all the information associated with the specified feature identifier from the connected ECM.
        /// </summary>
        /// <param name="featureId">The feature Id.</param>
        void PopulatePrintData(FeatureIdentifier featureId, int moduleID);

        /// <summary>
        /// Populates the DataOM with all the information associated with the all parameters that are blocked from a connected ECM.
        /// </summary>
        void PopulateTemplateEditorData();

        /// <summary>
        /// Sets IKernel.
        /// </summary>
        void SetKernel(object kernel);

        /// <summary>
        /// Writes one module's values and returns a read-only collection of strings; kept out of
        /// COM because of its generic parameter types.
        /// </summary>
        [ComVisible(false)]
        ReadOnlyCollection<string> PerformWrite(int moduleId, Dictionary<string, object> writeData);

        /// <summary>
        /// Writes values to a template rather than the controller; bSaveAs with newTemplateName
        /// saves under a new name.
        /// </summary>
        [ComVisible(false)]
        void PerformWriteToTemplate(int moduleId, Dictionary<string, object> templateDataToWrite, bool bSaveAs,
                                    string newTemplateName);


        /// <summary>
        /// Save-as variant that takes no data dictionary.
        /// </summary>
        [ComVisible(false)]
        void PerformWriteToTemplateOnSaveAs(int moduleId, bool bSaveAs, string newTemplateName);
        
        /// <summary>
        /// Searches and returns ICQParameter if parameter ID matches a parameter in DataOM.
        /// </summary>
        /// <param name="parameterId">Parameter ID</param>
        /// <returns>Matched ICQParameter</returns>
        IFnPElement FindFnPElement(int moduleId, int parameterId);

        /// <summary>
        /// Initilizes the DataObject model.
        /// </summary>
        void Initilize(object kernel, string connectionId);

        /// <summary>
        /// Sets the MapId.
        /// </summary>
        void SetMapId(MapId mapId);

        /// <summary>
        /// Commits the system name updated in dataplate back to ECM.
        /// </summary>
        void CommitSystemIdDataplate(int moduleId, object kernel);

        /// <summary>
        /// Selects which module later calls act on.
        /// </summary>
        void SetActiveModuleId(int moduleId);



        #endregion
    }
}

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;

    /// <summary>
    /// One connected controller module and its features.
    /// </summary>
    [Guid("7E6BEAAE-687C-4DEC-93BF-5A87DAD9A2EE")]
    [ComVisible(true)]
    public interface IModule
    {
        #region Properties
        /// <summary>
        /// Id used by FindFnPElement and the write methods to pick the module.
        /// </summary>
        int Id
        {
            get;
            set;

        }

        /// <summary>
        /// Marketing name and source address describe the module.
        /// </summary>
        string MarketName
        {
            get;
            set;
        }

        /// <summary>
        /// Detect type, matching the reader's DetectType.
        /// </summary>
        int DetectType
        {
            get;
            set;
        }

        /// <summary>
        /// Service marketing name of the module.
        /// </summary>
        string ServiceEcmMarketingName
        {
            get;
            set;
        }

        /// <summary>
        /// Source address of the module.
        /// </summary>
        int SourceAddress
        {
            get;
            set;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Features exposed by this module.
        /// </summary>
        IFeatures Features
        {
            get;
        }
        #endregion

        /// <summary>
        /// readFromECM chooses a fresh read from the controller or the local data.
        /// </summary>
        void RefreshModule(bool readFromECM);
    }
}

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Collection of modules, indexed from 0.
    /// </summary>
    [Guid("000D335D-10E1-4444-A82C-C76F60786728")]
    [ComVisible(true)]
    public interface IModules
    {
        #region Properties

        /// <summary>
        /// Number of modules in the IFnPDataOM object.
        /// </summary>
        int Count
        {
            get;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adds a module from its info; not exposed to COM.
        /// </summary>
        [ComVisible(false)]
        IModule Add(Helper.Structures.ModuleInfo moduleInfo);
        #endregion

        #region Indexer
        /// <summary>
        /// Gets a module from the IFnPDataOM object.
        /// </summary>
        /// <param name="index">Index of module to return</param>
        /// <returns>The FnP Module object.</returns>
        IModule this[int index]
        {
            // Index is 0-based and must be below Count.
            get;
        }  
        #endregion          
    }
}

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;

    /// <summary>
    /// Defines the common properties and functions for Features, SubFeatures and Parameters.
    /// </summary>
    [Guid("26641F60-FD8C-4A1F-BF92-A10012C9CC22")]
    [ComVisible(true)]
    public interface IParameter : IFnPElement
    {
        #region Properties

        /// <summary>
        /// Gets the parent of the parameter.
        /// This can be a feature or a sub-feature.
        /// </summary>
        IFeatureElement Parent
        {
            get;
        }

        #endregion
    }
}

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;

    /// <summary>
    /// Parameters under a feature or sub-feature, indexed from 0.
    /// </summary>
    [Guid("0F81BE8A-9F1B-4F5D-9311-C6F294424BC1")]
    [ComVisible(true)]
    public interface IParameters
    {
        #region Indexer
        /// <summary>
        /// Index is 0-based and must be below Count.
        /// </summary>
        IParameter this[int index]
        {
            get;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Number of parameters in the collection.
        /// </summary>
        int Count
        {
            get;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the Parameter info to the collection which is a child for instance of Feature, SubFeature collections.
        /// </summary>
        [ComVisible(false)]
        IParameter Add(ParameterInfo parameterInfo);

        /// <summary>
        /// Sorts by name or identifier in the chosen order; not exposed to COM.
        /// </summary>
        [ComVisible(false)]
        void SortParameterRecords(SortOrder order, SortBy sortByAttrib);
        #endregion
    }
}

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;

    /// <summary>
    /// Defines the SubFeatures data model
    /// </summary>
    [Guid("476262DB-2A61-432B-BBE9-C7A2484C4804")]
    [ComVisible(true)]
    public interface ISubFeature : IFeatureElement
    {
        #region Properties
        /// <summary>
        /// Gets a collection of parameter objects.
        /// </summary>
        IParameters Parameters
        {
            get;
        }

        /// <summary>
        /// Gets the parent feature of this subfeature.
        /// </summary>
        IFeatureElement ParentFeature
        {
            get;
        }

        /// <summary>
        /// Sub-features can nest, so a sub-feature holds its own collection.
        /// </summary>
        ISubFeatures SubFeatures
        {
            get;
        }

        #endregion
    }
}

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
    using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;

    /// <summary>
    /// Defines the interface for the Sub features.
    /// Defines the functionalities on the sub-feature data model.
    /// </summary>
    [Guid("AD8C2121-791E-4F8F-A102-36C68F1F4D1D")]
    [ComVisible(true)]
    public interface ISubFeatures
    {
        #region Properties

        /// <summary>
        /// Number of sub-features in the collection.
        /// </summary>
        int Count
        {
            get;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adds subfeatures to the current subfeature.
        /// </summary>
        [ComVisible(false)]
        ISubFeature Add(SubFeatureInfo subFeatureInfo);
        #endregion

        /// <summary>
        /// Gets a subfeature given its 0-based index.
        /// </summary>
        ISubFeature this[int index]
        {
            get;
        }

        /// <summary>
        /// Sorts by name or identifier in the chosen order; not exposed to COM.
        /// </summary>
        [ComVisible(false)]
        void SortSubFeatureRecords(SortOrder order, SortBy sortByAttribute);
    }
}
