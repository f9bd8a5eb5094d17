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
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Properties;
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
            // below use data from subFeatureInfo. m_enableId must be set before the lookups keyed
            // by it.
            m_id = localSubfeatureInfo.Id;
            m_enableId = localSubfeatureInfo.EnableId;
            m_parentFeature = localSubfeatureInfo.Parent;
            m_updateCallback = localSubfeatureInfo.UpdateCallback;
            m_refreshCallback = localSubfeatureInfo.RefreshCallback;
            // This goes through the protected ModuleId setter rather than the field, so a derived
            // class that overrides the setter's behaviour still sees the assignment.
            ModuleId = localSubfeatureInfo.ModuleId;

            // Initialize the name.
            m_name = localSubfeatureInfo.Name;
            // The name is taken once, at initialization.
            m_impactedParameters = localSubfeatureInfo.ImpactedParameters;

            // Create the Subfeatures and Parameters objects for this subfeature.
            m_subFeatures = new SubFeatures();
            // Parameters is built with the module ID from the info structure, so it must match
            // ModuleId as set above.
            m_parameters = new Parameters(localSubfeatureInfo.ModuleId);

            // The info provider of the subfeature's module.
            m_infoProvider = localSubfeatureInfo.InfoProvider;

            // Set level-related properties of the subfeature: those of its enable parameter. A
            // subfeature without one (enable id 0) is open for reads and writes.
            // The provider is required. If it is missing, initialization fails with an exception,
            // and the flags keep the restrictive defaults set by the constructor.
            if (m_infoProvider != null)
            {
                string enableParameter = m_enableId.ToString(CultureInfo.InvariantCulture);
                m_isWritable = m_enableId == 0 || m_infoProvider.IsParameterWritable(enableParameter);
                // Write and read blocking are looked up separately for the same ID.
                m_writeBlocked = m_enableId != 0 && m_infoProvider.IsParameterWriteBlocked(enableParameter);
                m_readBlocked = m_enableId != 0 && m_infoProvider.IsParameterReadBlocked(enableParameter);
                m_isLocked = false;
                m_isGtisLocked = m_enableId != 0 && m_infoProvider.IsGtisLocked(enableParameter);
            }
            else
            {
                throw new InvalidOperationException(Properties.Resources.ErrorRetrievingSubFeatureParametersProperties);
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
            UpdateData(readFromECM);
        }

        /// <summary>
        /// Clears the desired value of the subfeature.
        /// </summary>
        /// <param name="tokenId">token ID</param>
        public void ClearDesiredValue(int tokenId)
        {
            InfoProvider.ClearDesiredValue(tokenId.ToString(CultureInfo.InvariantCulture));
            DesiredValue = Value;
        }

        /// <summary>
        /// Assigns values to the subfeatures.
        /// </summary>
        /// <param name="subFeatureInfo">subfeature information</param>
        public virtual void Initialize(SubFeatureInfo subFeatureInfo)
        {
            // The base initialization runs first. It sets m_infoProvider, which the lookups below
            // depend on.
            BLib.AssertValid(this);
            SubFeatureInfo localSubfeatureInfo = subFeatureInfo;
            InitializeSubFeature(localSubfeatureInfo);

            // A subfeature with an enable parameter shows that parameter's value and unit.
            if (m_enableId != 0)
            {
                UpdateData(true);
                // The unit text comes from the enable parameter's value.
                m_unit = m_infoProvider.GetValue(m_enableId.ToString(CultureInfo.InvariantCulture)).Unit ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets all the subfeatures and parameters in the subtree 
        /// </summary>
        /// <param name="readHelper">ReadHelper object</param>
        public void GetRefreshableChildData(GroupReadHelper readHelper)
        {
            BLib.AssertValid(this);

            // Child subfeatures are visited first. The recursion is depth-first, so the
            // children's parameters are queued before this subfeature's own parameters.
            for (int i = 0; i < m_subFeatures.Count; i++)
            {
                // Get the subfeature.
                SubFeature feature = m_subFeatures[i] as SubFeature;
                if (feature != null)
                {
                    // get the refreshable children
                    feature.GetRefreshableChildData(readHelper);
                }
            }

            // Update all the parameters for this subfeature.
            for (int i = 0; i < m_parameters.Count; i++)
            {
                // The read is only queued here. The values are fetched later, when the
                // GroupReadHelper runs its batch.
                readHelper.Add(m_parameters[i].Id.ToString(CultureInfo.InvariantCulture));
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

            for (int i = 0; i < m_subFeatures.Count; i++)
            {
                // Get the subfeature.
                SubFeature feature = m_subFeatures[i] as SubFeature;
                if (feature != null)
                {
                    // get the refreshable children
                    feature.GetRefreshableChildData(groupReadHelperForSubFeatures, groupReadHelperForParameters);
                }
            }

            // Update all the parameters for this subfeature.
            for (int i = 0; i < m_parameters.Count; i++)
            {
                // Parameter reads go to the parameter helper only. Nothing in this method adds
                // entries to groupReadHelperForSubFeatures.
                groupReadHelperForParameters.Add(m_parameters[i].Id.ToString(CultureInfo.InvariantCulture));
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

            // The value shown is the enable parameter's display value; without an enable parameter
            // it is the raw value.
            if (m_enableId != 0)
            {
                if (m_infoProvider != null)
                {
                    m_value = m_infoProvider.GetDisplayValue(m_enableId.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    throw new InvalidOperationException(Properties.Resources.ErrorRetrievingSubFeature + m_name);
                }
            }
            else
            {
                m_value = this.RawValue;
            }

            //If m_desiredvalue is not set yet, set it to the current m_value.
            this.DesiredValue = m_desiredValue ?? this.m_value;

            // Get the subfeature's max value 
            this.MaxValue = UpdateLimitValue(LimitType.Max);

            // Get the subfeature's min value 
            this.MinValue = UpdateLimitValue(LimitType.Min);
        }

        /// <summary>
        ///  gets value from ECM to the subfeature
        /// </summary>
        /// <param name="readFromECM">read from ECM</param>
        public virtual void RefreshData(bool readFromECM = true)
        {
            BLib.AssertValid(this);

            if (m_infoProvider != null && m_enableId != 0)
            {
                // The enable parameter is read (from the ECM when readFromECM is set, else from the
                // data already read) and its raw value kept.
                string enableParameter = m_enableId.ToString(CultureInfo.InvariantCulture);
                m_infoProvider.ReadParameter(enableParameter, readFromECM);
                m_rawValue = m_infoProvider.GetRawValue(enableParameter);

                // OriginalValue is updated on every refresh, including when readFromECM is false,
                // in which case it comes from the data already cached.
                m_originalValue = m_infoProvider.GetDisplayValue(enableParameter);
            }

            // calls Update callbacks to update the dictionaries in the bucket and in wpf. 
            if (m_refreshCallback != null)
            {
                // The callback runs only after OriginalValue has been updated, so listeners see
                // the refreshed state.
                m_refreshCallback(this);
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

            // Append the count of sibling subfeatures that have the same enable ID.
            ISubFeatures subFeatures = m_parentFeature is IFeature ? ((IFeature)m_parentFeature).SubFeatures : ((ISubFeature)m_parentFeature).SubFeatures;
            if (subFeatures != null)
            {
                int enableCount = 0;
                for (int i = 0; i < subFeatures.Count; i++)
                {
                    enableCount += subFeatures[i].EnableId == m_enableId ? 1 : 0;
                }
                // The enable count is formatted with the invariant culture, so the name is the
                // same under every locale. For example, parent "A" with a count of 2 gives "A-2".
                parentName += "-" + enableCount.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                throw new InvalidOperationException(Properties.Resources.ErrorRetrievingSubFeatureParametersProperties);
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
                this.MinValue = this.m_minRawValue;
            }
            else
            {
                this.MinValue = UpdateLimitValue(LimitType.Min);
            }

            if (this.m_maxRawValue != null)
            {
                this.MaxValue = this.m_maxRawValue;
            }
            else
            {
                this.MaxValue = UpdateLimitValue(LimitType.Max);
            }
        }

        /// <summary>
        /// The limit of the enable parameter; empty for a subfeature without one.
        /// </summary>
        private string UpdateLimitValue(LimitType limitType)
        {
            if (m_infoProvider == null || m_enableId == 0)
            {
                return string.Empty;
            }
            TokenLimitValue limit = m_infoProvider.GetLimitValue(m_enableId.ToString(CultureInfo.InvariantCulture));
            return limitType == LimitType.Max ? limit.MaxValue : limit.MinValue;
        }
        #endregion
    }
}
