using System;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// Base class for all Basic parameter.
    /// All read/write operations intended to be used exclusively between the end-risers and.
    /// The factory \ processing engine. No Exported interface is to be exposed for this class or descendants of this class.
    /// </summary>
    /// <remarks>
    /// External usage must be restricted with the Exported Model Types
    /// - Exported Model Types: Types that are generally visible from other projects.
    /// </remarks>
    internal partial class Parameter : IParameter
    {
        protected const int _Usage38 = 38;

        protected int _Id;
        protected int _connectionId;
        protected int _sourceAddress;
        protected bool _hasValue;
        protected bool _valueHasChanged;
        protected object _rawValue;
        protected string _displayValue;
        protected ECMServicesErrorCodes _lastReadStatus;
        protected ECMServicesErrorCodes _lastWriteStatus;
        protected IParameterDefinition _parameterDefinition;
        protected DependencyEvaluator _dependencyEvaluator;
        private bool _isSelectedForLimitExcursionAlert;
        private int _maxLimitParameterID;
        private int _minLimitParameterID;

        /// <summary>
        /// Initializes all properties of the class
        /// </summary>
        public Parameter(int Id, int connectionId, int sourceAddress)
        {
            _Id = Id;
            _connectionId = connectionId;
            _sourceAddress = sourceAddress;
        }

        public int ConnectionId
        {
            get { return this._connectionId; }
        }
        public int SourceAddress
        {
            get { return this._sourceAddress; }
        }
        public bool HasValue
        {
            get { return this._hasValue; }
        }
        public IParameterDefinition Definition
        {
            get { return this._parameterDefinition; }
            set { this._parameterDefinition = value; }
        }
        public DependencyEvaluator DependencyEvaluator
        {
            get { return _dependencyEvaluator; }
            set { _dependencyEvaluator = value; }
        }

        public virtual void SetValue(IParameterValue rawValue, ParameterFactory parameterFactory, bool applyDecimalPrecision)
        {

            try
            {
                //update the PhaseShiftValue                 

#if PREGTIS45_LEFT_OUT // the phase-shift evaluator and the VARIANT-typed values (ParameterValueType with VarType, filters, usage 38 part numbers of the session unit) exist in no part
                if (this.DependencyEvaluator != null && this.DependencyEvaluator.PhaseShiftEvaluator != null && this.Id == this.DependencyEvaluator.PhaseShiftEvaluator.SignalCoefficientID)
                {
                    // The phase-shift evaluator gets its own copy of the incoming value before any
                    // filter conversion changes it.
                    ParameterValueType ParameterValue = new ParameterValueType(rawValue.ParameterValueType, rawValue.ParameterValue, rawValue.DecimalPrecision);
                    this.DependencyEvaluator.PhaseShiftEvaluator.SetPhaseShiftValue(ParameterValue);
                }

                if (rawValue.ParameterId == 3206) SystemMessageLogger.Instance.Log(MessageType.DEBUG, "***" + this.Definition.Name);

                //Sets the value being returned.
                ParameterValueType paramValue = rawValue as ParameterValueType;

                // Unknown values skip the filter and byte-array handling and go directly to the
                // dependency evaluator.
                if ((VarType)rawValue.ParameterValueType == VarType.VT_UNKNOWN)
                {
                    this._dependencyEvaluator.SetGenericValue(ref this._rawValue, parameterFactory, rawValue.ParameterValue, (VarType)Convert.ToInt32(rawValue.ParameterValueType), rawValue.DecimalPrecision); ;
                    this._hasValue = true;
                }
                else
                {
                    //Other then Unknown ParameterValueTypes
                    if (ParameterFilter.Instance.Contains(this.Id))
                    {
                        float val = 0;
                        // For filtered ids the value is converted to a single, and an int array is
                        // also retyped as VT_R4; this changes the caller's value object as well,
                        // which therefore must be a ParameterValueType.
                        if ((VarType)rawValue.ParameterValueType == (VarType.VT_ARRAY | VarType.VT_INT))
                        {

                            val = Helper.EnumFilterConversion(paramValue);
                            ((ParameterValueType)rawValue).SingleValue = val;
                            ((ParameterValueType)rawValue).ParameterValueType = VarType.VT_R4;
                            paramValue.SingleValue = val;
                            paramValue.ParameterValueType = VarType.VT_R4;
                        }
                        else
                        {

                            val = Helper.EnumFilterConversion(paramValue);
                            ((ParameterValueType)rawValue).SingleValue = val;
                            paramValue.SingleValue = val;

                        }
                    }

                    if ((VarType)rawValue.ParameterValueType == (VarType.VT_ARRAY | VarType.VT_U1))
                    {
                        // Byte arrays come from the first row of DoubleArrayValue when it is
                        // present, else from ObjectArrayValue; each entry must fit in 0 to 255, or
                        // Convert.ToByte throws.
                        byte[] temp = new byte[paramValue.ArraySize];
                        for (int i = 0; i < paramValue.ArraySize; i++)
                        {
                            temp[i] = paramValue.DoubleArrayValue[0] != null ? Convert.ToByte(paramValue.DoubleArrayValue[0][i]) : Convert.ToByte(paramValue.ObjectArrayValue[i]);
                        }
                        this._rawValue = temp;
                        ((ParameterValueType)rawValue).ObjectArrayValue = temp;

                        // For usage 38 the display text is the software part number worked out
                        // from the bytes, and only when a session unit is open.
                        if (this.Definition != null && (((IParameterDefinition2)this.Definition)).Usage == Convert.ToInt32(Parameter._Usage38))
                        {
                            if (ApplicationServices.Instance != null && ApplicationServices.Instance.CurrentSession != null && ApplicationServices.Instance.CurrentSession.m_SessionUnit != null)
                            {
                                this._displayValue = ApplicationServices.Instance.CurrentSession.m_SessionUnit.m_adiCommunication.GetECMSoftwarePartNumber(this._rawValue);
                            }
                        }
                    }
                    else
                    {
                        this._dependencyEvaluator.SetGenericValue(ref this._rawValue, parameterFactory, rawValue.ParameterValue, (VarType)Convert.ToInt32(rawValue.ParameterValueType), rawValue.DecimalPrecision);
                    }
                }
#else
                if (this.Id == 3206) Logger.Log(MessageType.Diagnostic, "***" + this.Definition.Name);

                // A pre-GTIS4.5 value carries its read status; the raw value is the value in the
                // type of its value type, shown as its display value.
                this._lastReadStatus = rawValue.ReadStatus;
                this._rawValue = parameterFactory.GenericValueCreator(rawValue);
                this.SetDisplayValue();
#endif
                // A value is marked present and changed only when no exception occurred; a failed
                // update is logged and leaves both flags as they were.
                this._hasValue = true;
                this._valueHasChanged = true;
            }
            catch (Exception ex)
            {
                Logger.Log(MessageType.Error, "SetValue - " + ex.Message);
            }
        }
        public virtual void SetValue(object rawValue, ParameterFactory parameterFactory, bool applyDecimalPrecision)
        {
            var paramValueType = parameterFactory.ParameterValueTypeGenericCast(rawValue); ;
            // Values passed in as plain objects are wrapped with the type the factory infers.
            SetValue(new ParameterValue(this.Id, rawValue, paramValueType), parameterFactory, applyDecimalPrecision);
        }

        public virtual string DisplayValue { get { return this._displayValue; } }
        public virtual int Id { get { return this._Id; } }
        public virtual ECMServicesErrorCodes LastReadStatus { get { return this._lastReadStatus; } internal set { this._lastReadStatus = value; } }
        public virtual ECMServicesErrorCodes LastWriteStatus { get { return this._lastWriteStatus; } internal set { this._lastWriteStatus = value; } }

        public virtual string MaxDisplayValue
        {
            get { return this.Helpers.MaxDisplayValue; }
        }

        public virtual string MinDisplayValue
        {
            get { return this.Helpers.MinDisplayValue; }
        }

        public virtual string Name { get { return this._parameterDefinition.Name; } }
        public virtual object RawValue { get { return this._rawValue; } }

        public virtual T RawValueAs<T>()
        {
            return (T)_rawValue;
        }
        /// <summary>
        /// UnitId
        /// </summary>
        public virtual int UnitId { get { return this.Helpers.UnitId; } }
        public virtual int UnitsFamilyId { get { return this.Helpers.UnitFamilyId; } }

        public virtual ECMServicesAPI.ParameterValueType ValueType
        {
            get
            {
                // The type from the definition wins; only an Unknown definition falls back to
                // checking the runtime type of the stored value, and types not checked stay
                // Unknown.
                int returnValue = (int)this.Definition.ValueType;

                if (returnValue == (int)(ECMServicesAPI.ParameterValueType.Unknown))
                {
                    object paramValue = this.RawValue;
                    if (paramValue == null)
                        returnValue = (int)(ECMServicesAPI.ParameterValueType.Unknown);
                    else if (paramValue is Array)
                        returnValue = (int)ECMServicesAPI.ParameterValueType.Array;
                    else if (paramValue is Boolean)
                        returnValue = (int)ECMServicesAPI.ParameterValueType.Integer;
                    else if (paramValue is Decimal || paramValue is Double)
                        returnValue = (int)ECMServicesAPI.ParameterValueType.Decimal;
                    else if (paramValue is Single)
                        returnValue = (int)ECMServicesAPI.ParameterValueType.Decimal;
                    else if (paramValue is Int32)
                        returnValue = (int)ECMServicesAPI.ParameterValueType.Integer;
                    else if (paramValue is Byte)
                        returnValue = (int)ECMServicesAPI.ParameterValueType.Integer;
                    else if (paramValue is String)
                        returnValue = (int)ECMServicesAPI.ParameterValueType.String;
                    else if (paramValue is Group)
                        returnValue = (int)ECMServicesAPI.ParameterValueType.Structure;
                    else if (paramValue is DateTime)
                        returnValue = (int)ECMServicesAPI.ParameterValueType.DateTime;
                    else if (paramValue is Enum)
                        returnValue = (int)ECMServicesAPI.ParameterValueType.Enumeration;
                    else if (paramValue is StructureParameter)
                        returnValue = (int)ECMServicesAPI.ParameterValueType.Structure;
                }

                return (ECMServicesAPI.ParameterValueType)returnValue;
            }
        }
        /// <summary>
        /// raw values
        /// </summary>
        public virtual IArray RawValueAsArray
        {
            get
            {
                if (this._rawValue is Array)
                    return this._rawValue as Array;

                return null;
            }
        }
        /// <summary>
        /// maximum raw values
        /// </summary>
        public virtual string MaxRawValue { get { return this.Helpers.MaxRawValue; } }
        /// <summary>
        /// minimum raw values
        /// </summary>
        public virtual string MinRawValue { get { return this.Helpers.MinRawValue; } }
        public virtual string MaxRawValueForLimit { get { return this.Helpers.MaxRawValueForLimit; } }
        public virtual string MinRawValueForLimit { get { return this.Helpers.MinRawValueForLimit; } }
        public virtual string MaxRawValueForTemplate { get { return this.Helpers.MaxRawValueForTemplate; } }
        public virtual string MinRawValueForTemplate { get { return this.Helpers.MinRawValueForTemplate; } }

        /// <summary>
        /// Get or Set the Maximum Limit Parameter Id.
        /// </summary>
        public int MaxLimitParameterID
        {
            get { return this._maxLimitParameterID; }
            set { _maxLimitParameterID = value; }
        }

        /// <summary>
        /// Get or Set the Minimum Limit Parameter Id.
        /// </summary>
        public int MinLimitParameterID
        {
            get { return this._minLimitParameterID; }
            set { _minLimitParameterID = value; }
        }
    }
}
