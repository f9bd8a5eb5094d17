using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Torlalor.INSITE.CNL.Common.Helper;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Constants;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Delegates;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Utilities;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Properties;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Structures;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    /// <summary>
    /// Defines members of a subfeature such as name, value, parameters and subfeatures.
    /// A subfeature represents an ECM attribute.
    /// </summary>
    public partial class SubFeature : ISubFeature, IFeatureElement, IFnPElement
    {
        #region Private fields

        /// <summary>
        /// Defines members like fixed value and value type for subfeatures
        /// </summary>
        InfoProvider m_infoProvider;

        /// <summary>
        /// The module ID of the module that contains this subfeature.
        /// </summary>
        int m_moduleId;

        /// <summary>
        /// The ID of the feature element that is a child of this subfeature.
        /// </summary>
        int m_id;

        /// <summary>
        /// Enable ID of the subfeature
        /// </summary>
        int m_enableId;

        /// <summary>
        /// Field 'Name' for subfeature
        /// </summary>
        string m_name;

        /// <summary>
        /// Defines subfeature's value.
        /// </summary>
        string m_value;

        /// <summary>
        /// Subfeature's original value
        /// </summary>
        string m_originalValue;

        /// <summary>
        /// Subfeature's desired value
        /// </summary>
        string m_desiredValue;

        /// <summary>
        /// value type of the subfeature
        /// </summary>
        private FnPValueType m_valueType;

        /// <summary>
        /// Subfeature's unit
        /// </summary>
        private string m_unit = string.Empty;

        /// <summary>
        /// Subfeature's Max value
        /// </summary>
        private string m_maxValue = string.Empty;

        /// <summary>
        /// Subfeature's Min value
        /// </summary>
        private string m_minValue = string.Empty;

        /// <summary>
        /// Subfeature's Max raw value inserted on control widget level
        /// </summary>
        private string m_maxRawValue;

        /// <summary>
        /// Subfeature's Min raw value inserted on control widget level
        /// </summary>
        private string m_minRawValue;

        /// <summary>
        /// Subfeature's parameter max limit id
        /// </summary>
        private int m_maxParameterId = -1;

        /// <summary>
        /// Subfeature's parameter min limit id
        /// </summary>
        private int m_minParameterId = -1;

        /// <summary>
        /// Indicates if subfeature can proceed read operation
        /// </summary>
        private bool m_readBlocked;

        /// <summary>
        /// Indicates if subfeature can proceed write operation
        /// </summary>
        private bool m_writeBlocked;

        /// <summary>
        /// Indicates permission to write subfeature
        /// </summary>
        private bool m_isWritable;

        /// <summary>
        /// Indicates if subfeature is locked
        /// </summary>
        private bool m_isLocked;

        /// <summary>
        /// Indicates if subfeature is GTIS locked
        /// </summary>
        private bool m_isGtisLocked;

        /// <summary>
        /// Display format of the subfeature
        /// </summary>
        private string m_displayFormat;

        /// <summary>
        /// Raw value of the subfeature
        /// </summary>
        private string m_rawValue;

        /// <summary>
        /// GTIS ID of the subfeature
        /// </summary>
        private int m_gtisId;

        /// <summary>
        /// GTIS value of the subfeature
        /// </summary>
        private string m_gtisValue;

        /// <summary>
        /// The feature element that is the parent of this subfeature.
        /// </summary>
        IFeatureElement m_parentFeature;

        /// <summary>
        /// The parameters of this subfeature.
        /// </summary>
        Parameters m_parameters;

        /// <summary>
        /// The sub-features of this subfeature.
        /// </summary>
        SubFeatures m_subFeatures;

        /// <summary>
        /// Set of Parameter Id's which has been impacted by the change in the current subfeature value
        /// </summary>
        private ReadOnlyCollection<string> m_impactedParameters;

        /// <summary>
        /// Callback to be used for all update operations from GPO.
        /// </summary>
        private UpdateDataCallback m_updateCallback;

        /// <summary>
        /// Callback to be used for all read operations from GPO.
        /// </summary>
        private UpdateDataCallback m_refreshCallback;

        /// <summary>
        /// stores the raw data from ECM
        /// </summary>
        private int m_tempRawValue;

        /// <summary>
        /// Enum converted display data
        /// </summary>
        private int m_tempEnumDisplayValue;

        #endregion

        #region Properties

        /// <summary>
        /// Gets fixed value and type for subfeatures
        /// </summary>
        protected InfoProvider InfoProvider
        {
            get { return m_infoProvider; }
        }

        /// <summary>
        /// Gets or sets the module ID.
        /// </summary>
        public int ModuleId
        {
            get
            {
                return m_moduleId;
            }

            protected set
            {
                // Cache the module ID for the feature element.
                m_moduleId = value;
            }
        }

        /// <summary>
        /// Gets the ID of the subfeature.
        /// </summary>
        public int Id
        {
            get { return m_id; }
        }

        /// <summary>
        /// Gets the name of the subfeature.
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Gets or sets the value of the subfeature.
        /// </summary>
        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>
        /// Gets or sets the original value of the subfeature.
        /// </summary>
        public string OriginalValue
        {
            get { return m_originalValue; }
            set { m_originalValue = value; }
        }

        /// <summary>
        /// Gets the full name of the subfeature.
        /// </summary>
        public string FullName
        {
            get { return GetFullName(); }
        }

        /// <summary>
        /// Gets or sets the desired value of the subfeature.
        /// </summary>
        public string DesiredValue
        {
            get { return m_desiredValue; }
            set { m_desiredValue = value; }
        }

        /// <summary>
        /// Gets the value type of the subfeature.
        /// </summary>
        public FnPValueType ValueType
        {
            get { return m_valueType; }
        }

        /// <summary>
        /// Gets or sets the unit of the subfeature.
        /// </summary>
        public string Unit
        {
            get { return m_unit; }
            protected set { m_unit = value; }
        }

        /// <summary>
        /// Gets or sets the max value of the subfeature.
        /// </summary>
        public string MaxValue
        {
            get { return m_maxValue; }
            protected set { m_maxValue = value; }
        }

        /// <summary>
        /// Gets or sets the min value of the subfeature.
        /// </summary>
        public string MinValue
        {
            get { return m_minValue; }
            protected set { m_minValue = value; }
        }

        /// <summary>
        /// Gets or sets the max raw value used for the limit.
        /// </summary>
        public string MaxRawValueForLimit
        {
            get { return m_maxRawValue; }
            protected set { m_maxRawValue = value; }
        }

        /// <summary>
        /// Gets or sets the min raw value used for the limit.
        /// </summary>
        public string MinRawValueForLimit
        {
            get { return m_minRawValue; }
            protected set { m_minRawValue = value; }
        }

        /// <summary>
        /// Gets or sets the parameter max limit id.
        /// </summary>
        public int MaxLimitParameterID
        {
            get { return m_maxParameterId; }
            set { m_maxParameterId = value; }
        }

        /// <summary>
        /// Gets or sets the parameter min limit id.
        /// </summary>
        public int MinLimitParameterID
        {
            get { return m_minParameterId; }
            set { m_minParameterId = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the read operation is blocked.
        /// </summary>
        public bool ReadBlocked
        {
            get { return m_readBlocked; }
            protected set { m_readBlocked = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the write operation is blocked.
        /// </summary>
        public bool WriteBlocked
        {
            get { return m_writeBlocked; }
            protected set { m_writeBlocked = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the subfeature is writable.
        /// </summary>
        public bool Writable
        {
            get { return m_isWritable; }
            protected set { m_isWritable = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the subfeature is locked.
        /// </summary>
        public bool Locked
        {
            get { return m_isLocked; }
            protected set { m_isLocked = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the subfeature is GTIS locked.
        /// </summary>
        public bool GtisLocked
        {
            get { return m_isGtisLocked; }
            protected set { m_isGtisLocked = value; }
        }

        /// <summary>
        /// Gets or sets the callback used for update operations.
        /// </summary>
        public UpdateDataCallback UpdateCallback
        {
            get { return m_updateCallback; }
            protected set { m_updateCallback = value; }
        }

        /// <summary>
        /// Gets or sets the callback used for read operations.
        /// </summary>
        public UpdateDataCallback RefreshCallback
        {
            get { return m_refreshCallback; }
            protected set { m_refreshCallback = value; }
        }

        /// <summary>
        /// Gets the parameter IDs impacted by a change of the subfeature value.
        /// </summary>
        public ReadOnlyCollection<string> ImpactedParameters
        {
            get { return m_impactedParameters; }
        }

        /// <summary>
        /// Gets the display format of the subfeature.
        /// </summary>
        public string DisplayFormat
        {
            get { return m_displayFormat; }
        }

        /// <summary>
        /// Gets the raw value of the subfeature.
        /// </summary>
        public string RawValue
        {
            get { return m_rawValue; }
        }

        /// <summary>
        /// Gets the GTIS ID of the subfeature.
        /// </summary>
        public int GtisId
        {
            get { return m_gtisId; }
        }

        /// <summary>
        /// Gets the GTIS value of the subfeature.
        /// </summary>
        public string GtisValue
        {
            get { return m_gtisValue; }
        }

        /// <summary>
        /// Gets the enable ID of the subfeature.
        /// </summary>
        public int EnableId
        {
            get { return m_enableId; }
        }

        /// <summary>
        /// Gets the parameters of the subfeature.
        /// </summary>
        public IParameters Parameters
        {
            get { return m_parameters; }
        }

        /// <summary>
        /// Gets the parent feature element of the subfeature.
        /// </summary>
        public IFeatureElement ParentFeature
        {
            get { return m_parentFeature; }
        }

        /// <summary>
        /// Gets the subfeatures of the subfeature.
        /// </summary>
        public ISubFeatures SubFeatures
        {
            get { return m_subFeatures; }
        }
        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SubFeature"/> class.
        /// </summary>
        public SubFeature()
        {
            // All lock and block flags start true, so an instance that was never initialized
            // reports itself blocked and locked rather than open for reads and writes.
            this.m_writeBlocked = true;
            this.m_readBlocked = true;
            // Writable also starts true. Only InitializeSubFeature replaces it, with the value
            // from the subfeature repository.
            this.m_isWritable = true;
            this.m_isLocked = true;
            this.m_isGtisLocked = true;
        }
        #endregion

        #region Initializer

        /// <summary>
        /// Initializes the subfeature.
        /// </summary>
        /// <param name="subFeatureInfo">Subfeature information</param>
        protected void InitializeSubFeature(SubFeatureInfo subFeatureInfo)
        {
            // Initialize the subfeature's fields based on the information passed in.
            SubFeatureInfo localSubfeatureInfo = subFeatureInfo;
            // The assignments run in this order because the InfoProvider and the flag lookups
            // below use data from subFeatureInfo. m_id must be set before any get_I_* call that is
            // keyed by it.
            m_id = localSubfeatureInfo.Id;
            m_enableId = localSubfeatureInfo.EnableId;
            m_parentFeature = localSubfeatureInfo.ParentFeature;
            m_updateCallback = localSubfeatureInfo.UpdateCallback;
            m_refreshCallback = localSubfeatureInfo.RefreshCallback;
            // This goes through the protected ModuleId setter rather than the field, so a derived
            // class that overrides the setter's behaviour still sees the assignment.
            ModuleId = localSubfeatureInfo.ModuleId;

            // Initialize the name.
            m_name = ValueProvider.GetTokenValue(localSubfeatureInfo.Name);
            // The name is resolved through its tokens once, at initialization. Later changes to
            // token values are not reflected in Name or FullName.
            m_impactedParameters = localSubfeatureInfo.ImpactedParameters;

            // Create the Subfeatures and Parameters objects for this subfeature.
            m_subFeatures = new SubFeatures();
            // Parameters is built with the module ID from the info structure, so it must match
            // ModuleId as set above.
            m_parameters = new Parameters(localSubfeatureInfo.ModuleId);

            // Create infoProvider object for this subfeature.
            m_infoProvider = new InfoProvider(localSubfeatureInfo);

            // Set level-related properties of the subfeature.
            ParametersRep parameters = m_infoProvider.Parameters;
            SubFeaturesRep subFeatures = m_infoProvider.SubFeatures;
            // Both repositories are required. If either is missing, initialization fails with an
            // exception, and the flags keep the restrictive defaults set by the constructor.
            if ((parameters != null) && (subFeatures != null))
            {
                m_isWritable = subFeatures.get_I_WRITABLE(m_id);
                // Write and read blocking are looked up separately for the same ID, using the
                // DataOperationType value as the second key.
                m_writeBlocked = parameters.get_I_BLOCKED(m_id, (int)DataOperationType.Write);
                m_readBlocked = parameters.get_I_BLOCKED(m_id, (int)DataOperationType.Read);
                m_isLocked = parameters.get_I_ECMLOCKED(m_id);
                m_isGtisLocked = parameters.get_I_GTISLOCKED(m_id);
            }
            else
            {
                throw new ErrorCategoryException(ErrorCategory.INSITEError, Resources.ErrorRetrievingSubFeatureParametersProperties, InternalHelper.LogCategory.General, this);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Checks whether the subfeature has the given usage.
        /// </summary>
        /// <param name="type">usage type</param>
        /// <returns>true if the subfeature has the usage</returns>
        public bool HasUsage(UsageType type)
        {
            // Every usage type currently reports true, whatever type is passed.
            return true;
        }

        /// <summary>
        /// Checks whether the subfeature can be edited with the given value.
        /// </summary>
        /// <param name="newValue">new value</param>
        /// <returns>true if the subfeature is editable</returns>
        public bool IsEditable(string newValue)
        {
            // Every proposed value is currently treated as editable. The argument is not
            // inspected.
            return true;
        }

        /// <summary>
        /// Refreshes the subfeature element.
        /// </summary>
        /// <param name="updateBucket">update the bucket</param>
        /// <param name="readFromECM">read from ECM</param>
        public void RefreshElement(bool updateBucket, bool readFromECM)
        {
        }

        /// <summary>
        /// Clears the desired value of the subfeature.
        /// </summary>
        /// <param name="tokenId">token ID</param>
        public void ClearDesiredValue(int tokenId)
        {
        }

        /// <summary>
        /// Assigns values to the subfeatures.
        /// </summary>
        /// <param name="subFeatureInfo">subfeature information</param>
        public virtual void Initialize(SubFeatureInfo subFeatureInfo)
        {
            // The base initialization runs first. It creates m_infoProvider, which the repository
            // lookups below depend on.
            BLib.AssertValid(this);
            SubFeatureInfo localSubfeatureInfo = subFeatureInfo;
            InitializeSubFeature(localSubfeatureInfo);
            SubFeaturesRep subFeatures = m_infoProvider.SubFeatures;
            ParametersRep parameters = m_infoProvider.Parameters;
            TokenList tokenList = m_infoProvider.TokenList;

            // Get the list of parameters for this subfeature and update each one's info.
            int parameterCount = parameters.get_ParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                ParamStructInfo paramInfo;
                paramInfo.Id = parameters.get_ID(i);
                // Only a parameter whose ID equals this subfeature's own parameter ID is
                // processed. Every other parameter in the repository is skipped.
                if (subFeatures.get_I_ID(m_id) == paramInfo.Id)
                {
                    paramInfo.EnableId = subFeatures.get_I_ENABLE(m_id);
                    paramInfo.Instance = parameters.get_I_INSTANCE(paramInfo.Id);
                    paramInfo.Type = (FnPValueType)parameters.get_I_TYPE(paramInfo.Id);

                    // The parameter's name might contain tokens. Convert each one found by using the appropriate token value
                    paramInfo.Name = ValueProvider.GetTokenValue(parameters.get_I_NAME(paramInfo.Id));
                    // A unit is appended only when all of these hold: the Service flag is set in
                    // the subfeature type, the parameter is SCALED or INT, and it is flagged as
                    // the second unit. The flag test checks whether OR-ing Service into the type
                    // leaves the type unchanged.
                    if ((SubFeatureInfo.SubfeatureType.Service | subFeatureInfo.Type) == subFeatureInfo.Type && (paramInfo.Type == FnPValueType.SCALED || paramInfo.Type == FnPValueType.INT)
                   && parameters == m_infoProvider.Parameters && parameters.get_I_IS_UNIT2(paramInfo.Id))
                    {
                        // Several matching parameters build up a combined unit separated by "/".
                        // For example, "km" followed by "h" gives "km/h". m_unit starts empty, so
                        // the first unit gets no leading separator.
                        if (m_unit.Length != 0)
                        {
                            m_unit += "/";
                        }

                        // The unit text comes from the enum's embedded token. If there is no
                        // entry, the default from CustomConstants is used.
                        m_unit += tokenList.get_EMBEDDED(parameters.get_I_ENUM_TYPE(paramInfo.Id), CustomConstants.TokenlistEnumDefault).ToString();
                    }
                }
            }                   
        }

        /// <summary>
        /// Gets all the subfeatures and parameters in the subtree 
        /// </summary>
        /// <param name="readHelper">ReadHelper object</param>
        public void GetRefreshableChildData(GroupReadHelper readHelper)
        {
            BLib.AssertValid(this);

            SubFeaturesRep subFeatures = m_infoProvider.SubFeatures;
            ParametersRep parameters = m_infoProvider.Parameters;

            try
            {   
                // If either repository is missing, this silently adds nothing to the read helper.
                if (parameters != null && subFeatures != null)
                {
                    int count = subFeatures.get_SubFeatureCount(m_id);
                    // Child subfeatures are matched by position. Index i into m_subFeatures must
                    // line up with the repository's ordering, and any index beyond the local
                    // collection is skipped.
                    for (int i = 0; i < count; i++)
                    {
                        // Get the subfeature ID.
                        int id = subFeatures.get_I_ID(m_id);

                        // make sure we have a valid id
                        if (m_subFeatures.Count > i && !subFeatures.get_OHD_STATUS(m_id).Is_HiddenStatus())
                        {
                            // Get the subfeature.
                            ISubFeature feature = m_subFeatures[i];

                            // The recursion is depth-first, so the children's parameters are
                            // queued before this subfeature's own parameters.
                            if (feature != null)
                            {
                                // get the refreshable children
                                feature.GetRefreshableChildData(readHelper);
                            }
                        }
                    }

                    // Get the parameter count.
                    int paramCount = parameters.get_ParameterCount();

                    // Update all the parameters for this subfeature.
                    for (int i = 0; i < paramCount; i++)
                    {
                        // The repository index i is turned into a parameter ID. The instance and
                        // enable lookups after this point are keyed by that ID, not by i.
                        int id = parameters.get_ID(i);
                        int instance = parameters.get_I_INSTANCE(id);

                        ReadDataParameters readDataParameters = new ReadDataParameters
                        {
                            ModuleId = ModuleId,
                            ModuleInstance = instance,
                            SubFeatureParamId = m_infoProvider.SubFeatures.get_I_ID(m_id),
                            SubFeatureEnableId = m_infoProvider.SubFeatures.get_I_ENABLE(m_id),
                            ParameterId = parameters.get_ID(i),
                            ParameterEnableId = parameters.get_I_ENABLE(id),
                            IsWritable = m_isWritable,
                            IsImperial = IsImperial(parameters.get_I_TYPE(id))
                        };

                        // Get the list of dependent parameters
                        readDataParameters.DependentParameterIDs.Add(feature_store.dependentParameterList.dependentParameterListInstance().GetLstDependentParameters(id));

                        // The read is only queued here. The values are fetched later, when the
                        // GroupReadHelper runs its batch.
                        readHelper.Add(readDataParameters);
                    }
                }
            }
            catch (ErrorCategoryException ex)
            {
                // Force the subfeature to read its data from the ECM before performing integrity check.
                RefreshData(true);
                // On a repository error the subfeature falls back to an immediate read of its own
                // data, and the error is logged as a warning rather than rethrown.
                MessageAdapter.LogWarning(ex.Message, InternalHelper.LogCategory.General, this);
            }
        }

        /// <summary>
        /// Gets all the subfeatures and parameters in the subtree 
        /// </summary>
        /// <param name="groupReadHelperForSubFeatures">ReadHelper to refresh data for subfeatures</param>
        /// <param name="groupReadHelperForParameters">ReadHelper to refresh data for parameters</param>
        public void GetRefreshableChildData(GroupReadHelper groupReadHelperForSubFeatures, GroupReadHelper groupReadHelperForParameters)
        {
            // This does the same traversal as the single-helper overload, but only parameter reads
            // are added, and they go to the second helper. The subfeature helper is passed down to
            // the children unchanged.
            BLib.AssertValid(this);

            SubFeaturesRep subFeatures = m_infoProvider.SubFeatures;
            ParametersRep parameters = m_infoProvider.Parameters;

            try
            {
                if (parameters != null && subFeatures != null)
                {
                    // Get the subfeature count.
                    int count = subFeatures.get_SubFeatureCount(m_id);
                    for (int i = 0; i < count; i++)
                    {
                        // Get the subfeature ID.
                        int id = subFeatures.get_I_ID(m_id);

                        // make sure we have a valid id
                        if (m_subFeatures.Count > i && !subFeatures.get_OHD_STATUS(m_id).Is_HiddenStatus())
                        {
                            // Get the subfeature.
                            ISubFeature feature = m_subFeatures[i];

                            if (feature != null)
                            {
                                // get the refreshable children
                                feature.GetRefreshableChildData(groupReadHelperForSubFeatures, groupReadHelperForParameters);
                            }
                        }
                    }

                    // Get the parameter count.
                    int paramCount = parameters.get_ParameterCount();

                    // Update all the parameters for this subfeature.
                    for (int i = 0; i < paramCount; i++)
                    {
                        int id = parameters.get_ID(i);
                        int instance = parameters.get_I_INSTANCE(id);

                        ReadDataParameters readDataParameters = new ReadDataParameters
                        {
                            ModuleId = ModuleId,
                            ModuleInstance = instance,
                            SubFeatureParamId = m_infoProvider.SubFeatures.get_I_ID(m_id),
                            SubFeatureEnableId = m_infoProvider.SubFeatures.get_I_ENABLE(m_id),
                            ParameterId = parameters.get_ID(i),
                            ParameterEnableId = parameters.get_I_ENABLE(id),
                            IsWritable = m_isWritable,
                            IsImperial = IsImperial(parameters.get_I_TYPE(id))
                        };

                        // Get the list of dependent parameters
                        readDataParameters.DependentParameterIDs.Add(feature_store.dependentParameterList.dependentParameterListInstance().GetLstDependentParameters(id));

                        // Parameter reads go to the parameter helper only. Nothing in this method
                        // adds entries to groupReadHelperForSubFeatures.
                        groupReadHelperForParameters.Add(readDataParameters);
                    }
                }
            }
            catch (ErrorCategoryException ex)
            {
                // Force the subfeature to read its data from the ECM before performing integrity check.
                RefreshData(true);
                // The error is logged after the fallback read. If RefreshData itself throws, the
                // warning is not written.
                MessageAdapter.LogWarning(ex.Message, InternalHelper.LogCategory.General, this);
            }
        }

        /// <summary>
        /// Updates the cached value of the subfeature if a new one is passed in.
        /// if the cache needs to be refreshed then read data from module.
        /// </summary>        
        /// <param name="readFromECM">update data from ECM</param>
        public virtual void UpdateData(bool readFromECM = false)
        {
            BLib.AssertValid(this);

            // Update the value of the subfeature. 
            if (readFromECM)
            {
                // The ECM is read first, so that RawValue reflects the controller before m_value
                // is derived from it below.
                RefreshData();
            }

            // SoftECM set SubFeature value to raw value, then subFeature can get value from this.m_value field in actual ECM
            if (InterOpER.getInstance().InterOpERType == ERType.SOFTECM)
            {
                SubFeaturesRep subFeatures = m_infoProvider.SubFeatures;
                if (subFeatures != null)
                {
                    m_value = GetCurrentEnumValueFromRawValue(subFeatures.get_I_VALUE(m_id, this.RawValue));
                }
                else
                {
                    throw new ErrorCategoryException(ErrorCategory.INSITEError, Resources.ErrorRetrievingSubFeature + m_name, InternalHelper.LogCategory.FAndPService, this);
                }
            }
            else
            {
                m_value = this.RawValue;
            }            

            //If m_desiredvalue is not set yet, set it to the current m_value.
            this.DesiredValue = m_desiredValue ?? this.m_value;

            // Get the subfeature's max value 
            this.MaxValue = UpdateLimitValue(Enums.LimitType.Max);

            // Get the subfeature's min value 
            this.MinValue = UpdateLimitValue(Enums.LimitType.Min);
        }

        /// <summary>
        ///  gets value from ECM to the subfeature
        /// </summary>
        /// <param name="readFromECM">read from ECM</param>
        public virtual void RefreshData(bool readFromECM = true)
        {
            BLib.AssertValid(this);

            ParametersRep parameters = m_infoProvider.Parameters;
            if (parameters != null)
            {
                // Imperial-typed data takes the overload that performs the read itself. Other data
                // is registered first and then read explicitly through the index2/index3
                // repository cursor.
                if (IsImperial(parameters.get_I_TYPE(m_id)))
                {
                    parameters.put_I_DATA(ModuleId, this.m_id, 0, InterOpER.getInstance().InterOpERType.Is_LaunchType(), readFromECM);
                }
                else
                {
                    parameters.put_I_DATA(ModuleId, this.m_id, 0);
                    if (readFromECM)
                    {
                        // index2 and index3 must be set before get_I_DATA, because that call takes
                        // its target from these cursor fields and not from arguments.
                        parameters.index2 = this.m_id;
                        parameters.index3 = 0;
                        parameters.get_I_DATA(InterOpER.getInstance().InterOpERType.Is_LaunchType());
                    }
                }

                // OriginalValue is updated on every refresh, including when readFromECM is false,
                // in which case it comes from the data already cached.
                m_originalValue = m_infoProvider.SubFeatures.get_I_Input_VALUE(m_id, this.RawValue);

                // calls Update callbacks to update the dictionaries in the bucket and in wpf. 
                if (m_refreshCallback != null)
                {
                    // The callback runs only after OriginalValue has been updated, so listeners
                    // see the refreshed state.
                    m_refreshCallback(this);
                }
            }
        }

        /// <summary>
        /// Gets the full name of the subfeature, which includes the full name of its parent subtree
        /// </summary>
        /// <returns>
        /// The subfeature's full name.
        /// </returns>
        public virtual string GetFullName()
        {
            BLib.AssertValid(this);

            // Get the full name of its parent.
            string parentName = m_parentFeature.FullName; 

            // Append the count of subfeatures that have the same enable ID.
            SubFeature feature = (SubFeature)m_parentFeature;
            SubFeaturesRep subFeatures = feature.m_infoProvider.SubFeatures;
            if (subFeatures != null)
            {
                // The enable count is formatted with the invariant culture, so the name is the
                // same under every locale. For example, parent "A" with a count of 2 gives "A-2".
                parentName += "-" + subFeatures.get_I_ENABLE_COUNT(m_enableId).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                throw new ErrorCategoryException(ErrorCategory.INSITEError, Resources.ErrorRetrievingSubFeatureParametersProperties, InternalHelper.LogCategory.General, this);
            }

            // Escape only the subfeature-escape character.
            string localName = m_name.Replace(FullNameConstants.SubfeatureEscapeChar, FullNameConstants.EscapedSubfeatureEscapeChar);

            // Return the subfeature's full name.
            return parentName + FullNameConstants.SubfeatureEscapeChar + localName;
        }
        #endregion

        #region methods

        /// <summary>
        /// set the limit value of the subfeature once data got changed.
        /// </summary>
        protected void SetLimitValues()
        {
            // A raw limit that was explicitly set takes priority over the limit calculated from
            // the parameters. Null means none was set.
            if (this.m_minRawValue != null)
            {
                this.MinValue = m_infoProvider.SubFeatures.get_I_VALUE(m_id, this.m_minRawValue, null, false, false);
            }
            else
            {
                this.MinValue = UpdateLimitValue(Enums.LimitType.Min);
            }

            if (this.m_maxRawValue != null)
            {
                this.MaxValue = m_infoProvider.SubFeatures.get_I_VALUE(m_id, this.m_maxRawValue, null, false, false);
            }
            else
            {
                this.MaxValue = UpdateLimitValue(Enums.LimitType.Max);
            }
        }
        #endregion
    }
}
