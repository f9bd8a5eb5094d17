using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Constants;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Delegates;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45;
using System.Linq;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    /// <summary>
    /// This class stores attributes of feature and methods to return the feature attributes.
    /// </summary>
    public class Feature : IFeature, IFeatureElement, IFnPElement
    {
        #region Private Variables
        private int _featureId, _enableId;
        private string _name, _fullName, _value, _originalValue, _desiredValue, _unit, _minValue, _maxValue, _minRawValueForLimit, _maxRawValueForLimit,
            _rawValue, _gtisValue;
        private FnPValueType _valueType;

        private int _gtisId;
        private int _maxLimitParameterID, _minLimitParameterID;
        private bool _readBlocked, _writeBlocked,
            _writable, _locked, _gtisLocked,
            _hasRead, _hasWrite, _hasTest, _readReferenced,
            _writeReferenced, _hasUsage, _hasFault,
            _hasCross, _parameterBucketForThisFeatureVisible,
            _hasBarometric;

        private IModule _parentModule;
        private SubFeatures _subFeatures;
        private InfoProvider _iInfoProvider;
        /// <summary>
        /// This is internal so that Features.SortFeatureRecords can replace it with a sorted copy.
        /// </summary>
        internal ReadOnlyCollection<string> _impactedParameters;
        private UpdateDataCallback _updateCallback;
        private UpdateDataCallback _refreshCallback;
        private int _usageParameterId, _barometricAltitudeParameterId;
        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the moduleId to which this feature belongs.
        /// </summary>
        public int ModuleId { get; protected set; }

        /// <summary>
        /// Returns the featureId.
        /// </summary>
        public int Id
        {
            get
            {
                return _featureId;
            }
        }

        /// <summary>
        /// Returns the feature name.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Returns the feature value.
        /// </summary>      
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        /// <summary>
        /// Returns or sets the feature value after it is read/by default
        /// </summary>      
        public string OriginalValue
        {
            get
            {
                return _originalValue;
            }
            set
            {
                _originalValue = value;
            }
        }

        /// <summary>
        /// Returns/sets the desired value of the feature
        /// </summary>      
        public string DesiredValue
        {
            get
            {
                return _desiredValue;
            }
            set
            {
                _desiredValue = value;
            }
        }

        /// <summary>
        /// Returns the valueType of feature which is a FnPValueType Enum. 
        /// Such as Enumeration,Numeric,StringData,Numeric String or String data 
        /// </summary>
        public FnPValueType ValueType
        {
            get { return _valueType; }
        }

        /// <summary>
        /// Returns the units for the feature value.
        /// </summary>
        public string Unit
        {
            get
            {
                return _unit;
            }
            protected set
            {
                _unit = value;
            }
        }

        /// <summary>
        /// The maximum value as a string. Only derived classes can set it.
        /// </summary>
        public string MaxValue
        {
            get
            {
                return _maxValue;
            }
            protected set
            {
                _maxValue = value;
            }
        }
        /// <summary>
        /// The minimum value as a string. Only derived classes can set it.
        /// </summary>
        public string MinValue

        {
            get
            {
                return _minValue;
            }
            protected set
            {
                _minValue = value;
            }
        }

        /// <summary>
        /// Returns the maximum Limit Parameter ID of the feature.
        /// </summary>
        public int MaxLimitParameterID
        {
            get { return _maxLimitParameterID; }
            set { _maxLimitParameterID = value; }
        }

        /// <summary>
        /// Returns the minmimum Limit Parameter ID of the feature.
        /// </summary>
        public int MinLimitParameterID
        {
            get { return _minLimitParameterID; }
            set { _minLimitParameterID = value; }
        }

        /// <summary>
        /// Returns whether the feature is opaque/if not filtered out in Features Payload, 
        /// or if the properties of this feature are blocked from the reading,
        /// if ReadBlocked is TRUE or blocked for writing, if its WriteBlocked is TRUE.
        /// </summary>
        public bool ReadBlocked
        {
            get { return _readBlocked; }
            protected set { _readBlocked = value; }
        }

        /// <summary>
        /// Returns whether the feature is opaque/if not filtered out in Features Payload, 
        /// or if the properties of this feature are blocked from the writing,
        /// if ReadBlocked is TRUE or blocked for writing, if its WriteBlocked is TRUE.
        /// </summary>
        public bool WriteBlocked
        {
            get { return _writeBlocked; }
            protected set { _writeBlocked = value; }
        }

        /// <summary>
        /// Returns whether the feature can be written to the ECM.
        /// </summary>
        public bool Writable
        {
            get
            {
                return _writable;
            }
            protected set
            {
                _writable = value;
            }
        }

        /// <summary>
        /// Returns whether the feature is locked or not, if locked, ParentModule.ParentEcm LockStatus is False.
        /// </summary>
        public bool Locked
        {
            get { return _locked; }
            protected set { _locked = value; }
        }

        /// <summary>
        /// Returns whether the feature is locked or not at the GTIS level.
        /// </summary>
        public bool GtisLocked
        {
            get { return _gtisLocked; }
            protected set { _gtisLocked = value; }
        }

        /// <summary>
        /// Returns the list of all Impacted Parameter names.
        /// </summary>
        public ReadOnlyCollection<string> ImpactedParameters
        {
            get { return _impactedParameters; }
        }

        /// <summary>
        /// This method will be called to refresh the UOM value for the displayable value.
        /// </summary>
        public UpdateDataCallback UpdateCallback
        {
            get { return _updateCallback; }
            protected set { _updateCallback = value; }
        }

        /// <summary>
        /// This method will be called to refresh the readonly value for the displayable value.
        /// </summary>
        public UpdateDataCallback RefreshCallback
        {
            get { return _refreshCallback; }
            protected set { _refreshCallback = value; }
        }

        /// <summary>
        /// Returns the fullname of the feature.
        /// </summary>
        public string FullName
        {
            get
            {
                return _fullName;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true if the feature has Usage.
        /// </summary>
        /// <param name="type"></param>
        /// <returns>true if the feature has the specified Usage.</returns>
        public bool HasUsage(UsageType type)
        {
            // This always returns true, whatever the usage type.
            return true;
        }

        /// <summary>
        /// Returns true if the feature is editable based on the Pre-Validation set for the feature.
        /// </summary>
        /// <param name="newValue"></param>
        /// <returns>true if the feature is editable</returns>
        public bool IsEditable(string newValue)
        {
            // This always returns true, whatever the new value.
            return true;
        }

        /// <summary>
        /// Refreshes the Feature from the ECM
        /// </summary>
        /// <param name="updateBucket"></param>
        /// <param name="readFromECM"></param>
        public void RefreshElement(bool updateBucket, bool readFromECM)
        {
            UpdateData(readFromECM);
        }

        /// <summary>
        /// Resets the desired values of the feature/subfeature/params.
        /// </summary>
        /// <param name="tokenId"></param>
        public void ClearDesiredValue(int tokenId)
        {
            InfoProvider.ClearDesiredValue(tokenId.ToString(CultureInfo.InvariantCulture));
            DesiredValue = Value;
        }

        /// <summary>
        /// Returns the current format of the value for this feature.
        /// </summary>
        public string DisplayFormat
        {
            get
            {
                // Returns null when the feature has no enable parameter or it has no format set.
                if (_enableId != 0 && _iInfoProvider.GetDisplayFormat(_enableId) != null)
                    return _iInfoProvider.GetDisplayFormat(_enableId);
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns the raw value of the feature.
        /// </summary>
        public string RawValue
        {
            get
            {
                return _rawValue;
            }
        }

        /// <summary>
        /// Gets the GTISParameter Group Number for this Global Parameter.
        /// </summary>
        public int GtisId { get { return _gtisId; } }

        /// <summary>
        /// Gets the Gtis Value
        /// </summary>
        public string GtisValue
        {
            get
            {
                return _gtisValue;
            }
        }

        /// <summary>
        /// Gets the EnableParameterID for the Parameter/Feature.
        /// </summary>
        public int EnableId
        {
            get
            {
                return _enableId;
            }
        }

        /// <summary>
        /// Returns the module to which the feature belongs.
        /// </summary>
        public IModule ParentModule
        {
            get
            {
                return _parentModule;
            }
        }

        /// <summary>
        /// Returns subfeature which encapsulats a collection of Features.
        /// </summary>
        public ISubFeatures SubFeatures
        {
            get
            {
                return _subFeatures;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the feature with the given feature info provided.
        /// </summary>
        public virtual void Initialize(FeatureInfo featureInfo)
        {
            _featureId = featureInfo.Id;
            _enableId = featureInfo.EnableId;
            _gtisId = featureInfo.GtisId;
            _parentModule = featureInfo.Parent;
            ModuleId = _parentModule != null ? _parentModule.Id : 0;
            _impactedParameters = featureInfo.ImpactedParameters;
            _subFeatures = new SubFeatures();
            // The name is read before InitializeFeature, which builds the full name from it.
            _name = featureInfo.InfoProvider.GetFeatureName(_featureId.ToString(CultureInfo.InvariantCulture));
            InitializeFeature(featureInfo);
            // A feature with an enable parameter shows that parameter's value.
            if (_enableId != 0)
            {
                UpdateData(true);
            }
        }

        #region Refresh and UpdatableValues

        /// <summary>
        /// This method is used to do refresh the feature data (self and its descendants).
        /// </summary>
        public void GetRefreshableChildData(GroupReadHelper readHelper)
        {
            for (int index = 0; index < _subFeatures.Count; index++)
            {
                ((SubFeature)_subFeatures[index]).GetRefreshableChildData(readHelper);
            }
        }

        /// <summary>
        /// This method is used to do refresh the feature data (self and its descendants).
        /// </summary>
        public void GetRefreshableChildData(GroupReadHelper groupReadHelperForFeatures, GroupReadHelper groupReadHelperForSubFeatures, GroupReadHelper groupReadHelperForParameters)
        {
            // This walks every parameter of the parent module, not only this feature's own
            // parameters. It copies each limit parameter's original value into its raw limit and
            // its original bound value.
            foreach (Parameter param in ((Module)_parentModule).ListParameters)
            {
                // we have to set values from customer xml if values are not available other wise value will be set to null always 
                if (param.HasUsage(UsageType.LimitUpperBound))
                {
                    param.MaxRawValueForLimit = param.OriginalValue;
                    param.OriginalLimitUpperBoundValue = param.OriginalValue;
                }

                if (param.HasUsage(UsageType.LimitLowerBound))
                {
                    param.MinRawValueForLimit = param.OriginalValue;
                    param.OriginalLimitLowerBoundValue = param.OriginalValue;
                }
            }
        }

        #endregion

        /// <summary>
        /// This method is used to do the update the feature data (self and its descendants).
        /// </summary>
        public virtual void UpdateData(bool readFromECM = false)
        {
            if (readFromECM)
            {
                RefreshData();
            }
            // The value shown is the enable parameter's display value.
            _value = _enableId != 0 ? _iInfoProvider.GetDisplayValue(_enableId.ToString(CultureInfo.InvariantCulture)) : _rawValue;
            _desiredValue = _desiredValue ?? _value;
            if (_updateCallback != null)
            {
                _updateCallback(this);
            }
        }

        /// <summary>
        /// This method is used to do the refresh the feature data (self and its descendants).
        ///readFromECM option added to give control to customer to refresh data with or without reading the data from ECM
        /// </summary>
        public virtual void RefreshData(bool readFromECM = true)
        {
            if (_enableId != 0)
            {
                // The enable parameter is read (from the ECM when readFromECM is set) with its
                // raw value, limits and access states.
                string enableParameter = _enableId.ToString(CultureInfo.InvariantCulture);
                _iInfoProvider.ReadParameter(enableParameter, readFromECM);
                _rawValue = _iInfoProvider.GetRawValue(enableParameter);
                _originalValue = _iInfoProvider.GetDisplayValue(enableParameter);
                _unit = _iInfoProvider.GetValue(enableParameter).Unit;
                TokenLimitValue limit = _iInfoProvider.GetLimitValue(enableParameter);
                _minValue = limit.MinValue;
                _maxValue = limit.MaxValue;
                _readBlocked = _iInfoProvider.IsParameterReadBlocked(enableParameter);
                _writeBlocked = _iInfoProvider.IsParameterWriteBlocked(enableParameter);
                _writable = _iInfoProvider.IsParameterWritable(enableParameter);
                _gtisLocked = _iInfoProvider.IsGtisLocked(enableParameter);
                SetLimitValues();
            }
            if (_refreshCallback != null)
            {
                _refreshCallback(this);
            }
        }

        /// <summary>
        /// Obtains Feature's full path. Format is UserAlias[.Feature[.SubFeature][.Parameter]].
        /// For example: Engine.FaultReactions.HighCoolantTempSwitch.DerateSelect
        /// </summary>
        /// <returns></returns>
        public virtual string GetFullName()
        {
            // This always returns null here. Derived classes override it to supply the path.
            return null;
        }
        #endregion
        #region Internal Methods
        /// <summary>
        /// Gets the Infoprovider instance info
        /// </summary>
        protected InfoProvider InfoProvider
        {
            get
            {
                return _iInfoProvider;
            }
        }

        /// <summary>
        /// Initializes the feature with the given feature info provided.
        /// </summary>
        protected void InitializeFeature(FeatureInfo featureInfo)
        {
            // The info provider must exist before the value type and full name are read, as both
            // come from it. The metadata gives no ECM address, pre-validation attributes,
            // compression or CM number base of a feature (only customer-defined features), so
            // none of them is set up here.
            _iInfoProvider = featureInfo.InfoProvider;

            // The value type is that of the feature's enable parameter; a feature without one has
            // none.
            _valueType = _enableId != 0 ? _iInfoProvider.GetParameterValueType(_enableId.ToString(CultureInfo.InvariantCulture)) : FnPValueType.None;

            // The full name is the short name with its separators escaped. _name must already be
            // set here, or the result is built from null.
            _fullName = _name.Replace(FullNameConstants.SubfeatureEscapeChar, FullNameConstants.EscapedSubfeatureEscapeChar);
        }

        /// <summary>Set the minimum and maximum limit values for the module from the scaling entry   for this feature.</summary>
        protected void SetLimitValues()
        {
            // A limit parameter ID of 0 means no limit parameter, and the raw limit is left
            // unchanged. A non-zero ID is expected to exist in the parent module's parameter list,
            // because the result is dereferenced with no check.
            if (_minLimitParameterID != 0)
            {
                // get the scaling value for the minimum limit value
                MinRawValueForLimit = ((Module)_parentModule).ListParameters.GetBySpecifiedParameterID(_minLimitParameterID).RawValue;
            }

            if (_maxLimitParameterID != 0)
            {
                // get the scaling value for the maximum limit value
                MaxRawValueForLimit = ((Module)_parentModule).ListParameters.GetBySpecifiedParameterID(_maxLimitParameterID).RawValue;
            }
        }

        /// <summary>
        /// Auto-Generated minimum raw value
        /// </summary>
        public string MinRawValueForLimit
        {
            get
            {
                return _minRawValueForLimit;
            }
            protected set
            {
                _minRawValueForLimit = value;
            }
        }

        /// <summary>
        /// Auto-Generated maximum raw value
        /// </summary>
        public string MaxRawValueForLimit
        {
            get
            {
                return _maxRawValueForLimit;
            }
            protected set
            {
                _maxRawValueForLimit = value;
            }
        }

        #endregion
    }
}
