using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Constants;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Delegates;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    /// <summary>
    /// A parameter of a feature or sub-feature: its name, value, unit, limits and access states as
    /// its module's info provider reads them.
    /// </summary>
    public class Parameter : IParameter, IFnPElement
    {
        private InfoProvider _infoProvider;
        private IFeatureElement _parent;
        private ReadOnlyCollection<string> _impactedParameters;

        #region IFnPElement

        public int ModuleId { get; protected set; }

        public int Id { get; protected set; }

        public string Name { get; protected set; }

        public string Value { get; set; }

        public string OriginalValue { get; set; }

        public string DesiredValue { get; set; }

        public FnPValueType ValueType { get; protected set; }

        public string Unit { get; protected set; }

        public string MaxValue { get; protected set; }

        public string MinValue { get; protected set; }

        public int MaxLimitParameterID { get; set; }

        public int MinLimitParameterID { get; set; }

        public bool ReadBlocked { get; protected set; }

        public bool WriteBlocked { get; protected set; }

        public bool Writable { get; protected set; }

        public bool Locked { get; protected set; }

        public bool GtisLocked { get; protected set; }

        public ReadOnlyCollection<string> ImpactedParameters
        {
            get { return _impactedParameters; }
        }

        /// <summary>
        /// The parent's full name and the parameter's name, separated like sub-features.
        /// </summary>
        public string FullName
        {
            get { return (_parent != null ? _parent.FullName : string.Empty) + FullNameConstants.SubfeatureEscapeChar + Name; }
        }

        public UpdateDataCallback UpdateCallback { get; protected set; }

        public string DisplayFormat { get; protected set; }

        public string RawValue { get; protected set; }

        /// <summary>Raw lower limit; the feature sets it from its limit parameters.</summary>
        public string MinRawValueForLimit { get; set; }

        /// <summary>Raw upper limit; the feature sets it from its limit parameters.</summary>
        public string MaxRawValueForLimit { get; set; }

        #endregion

        /// <summary>The parent feature or sub-feature.</summary>
        public IFeatureElement Parent
        {
            get { return _parent; }
        }

        /// <summary>The value this parameter had when it was read as an upper limit.</summary>
        public string OriginalLimitUpperBoundValue { get; set; }

        /// <summary>The value this parameter had when it was read as a lower limit.</summary>
        public string OriginalLimitLowerBoundValue { get; set; }

        /// <summary>The info provider of the parameter's module.</summary>
        protected InfoProvider InfoProvider
        {
            get { return _infoProvider; }
        }

        private string ParameterId
        {
            get { return Id.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Takes the parameter's ids and provider and reads its name, value and states.
        /// </summary>
        public virtual void Initialize(ParameterInfo parameterInfo)
        {
            _parent = parameterInfo.Parent;
            _infoProvider = parameterInfo.InfoProvider;
            _impactedParameters = parameterInfo.ImpactedParameters;
            ModuleId = parameterInfo.ModuleId;
            Id = parameterInfo.Id;
            Name = _infoProvider.GetParameterName(ParameterId);
            ValueType = _infoProvider.GetParameterValueType(ParameterId);
            DisplayFormat = _infoProvider.GetDisplayFormat(Id);
            RefreshElement(false, true);
            DesiredValue = Value;
        }

        public bool HasUsage(UsageType type)
        {
            return _infoProvider.IsTokenHasUsage(ParameterId, type);
        }

        /// <summary>
        /// A parameter takes a new value when it can be written and is neither blocked nor locked.
        /// </summary>
        public bool IsEditable(string newValue)
        {
            return Writable && !WriteBlocked && !Locked && !GtisLocked;
        }

        public void ClearDesiredValue(int tokenId)
        {
            _infoProvider.ClearDesiredValue(tokenId.ToString(CultureInfo.InvariantCulture));
            DesiredValue = Value;
        }

        /// <summary>
        /// Reads the parameter again (from the ECM when readFromECM is set) with its limits and
        /// access states.
        /// </summary>
        public void RefreshElement(bool updateBucket, bool readFromECM)
        {
            _infoProvider.ReadParameter(ParameterId, readFromECM);
            TokenValue value = _infoProvider.GetValue(ParameterId);
            RawValue = value.RawValue;
            Value = _infoProvider.GetDisplayValue(ParameterId);
            OriginalValue = Value;
            Unit = value.Unit;

            TokenLimitValue limit = _infoProvider.GetLimitValue(ParameterId);
            MinValue = limit.MinValue;
            MaxValue = limit.MaxValue;
            MinLimitParameterID = limit.MinValueParameterID;
            MaxLimitParameterID = limit.MaxValueParameterID;
            MinRawValueForLimit = limit.RawMinValueForLimit;
            MaxRawValueForLimit = limit.RawMaxValueForLimit;

            ReadBlocked = _infoProvider.IsParameterReadBlocked(ParameterId);
            WriteBlocked = _infoProvider.IsParameterWriteBlocked(ParameterId);
            Writable = _infoProvider.IsParameterWritable(ParameterId);
            GtisLocked = _infoProvider.IsGtisLocked(ParameterId);

            if (UpdateCallback != null)
            {
                UpdateCallback(this);
            }
        }

        /// <summary>
        /// Tells whether the ECM will take the values: each parameter that cannot be written or is
        /// write blocked goes to the error ids. True when there is an error.
        /// </summary>
        public bool if_Ecm_Can_Enable_if_ROS_0(Dictionary<string, object> writeData, int moduleId, object writeContext, List<string> errorIds)
        {
            _infoProvider.SetActiveModule(moduleId);
            foreach (string parameterId in writeData.Keys)
            {
                if (!_infoProvider.IsParameterWritable(parameterId) || _infoProvider.IsParameterWriteBlocked(parameterId))
                {
                    errorIds.Add(parameterId);
                }
            }
            return errorIds.Count > 0;
        }

        /// <summary>
        /// Writes the values to the module; each parameter not written goes to the error ids.
        /// </summary>
        public void Write(Dictionary<string, object> writeData, int moduleId, object writeContext, List<string> errorIds)
        {
            Collection<string> written = _infoProvider.WriteGroup(moduleId, writeData);
            foreach (string parameterId in writeData.Keys)
            {
                if (!written.Contains(parameterId))
                {
                    errorIds.Add(parameterId);
                }
            }
        }
    }
}
