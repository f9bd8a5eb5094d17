/*
 * Holds one parameter's identity on a connection and ECU, its definition and the value last set,
 * and turns that value into raw, display and unit forms. SetValue stores a value together with its
 * read status, and HasValue combines the two, so RawValue, DisplayValue and ToString depend on the
 * last read having succeeded. With a definition, display values and unit ids come from
 * ValueConverter; without one, the raw value is shown as an invariant-culture string and the unit
 * id is 0.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.DataServices.DataDefinitions
{
    /// <summary>
    /// A parameter of one ECU on a connection: its definition and the value last read (or
    /// written). The raw value is the ECU's; the display value is converted by ValueConverter.
    /// </summary>
    internal class Parameter : IParameter
    {
        protected int _id;
        protected int _connectionId;
        protected int _sourceAddress;
        protected string _name;
        protected IParameterDefinition _definition;
        protected IParameterValue _parameterValue;
        protected ECMServicesErrorCodes _lastReadStatus;
        protected ECMServicesErrorCodes _lastWriteStatus;

        public Parameter(int id, int connectionId, int sourceAddress, string name, IParameterDefinition definition)
        {
            _id = id;
            _connectionId = connectionId;
            _sourceAddress = sourceAddress;
            _name = name;
            _definition = definition;
        }

        /// <summary>
        /// Id and ParameterId return the same field, just as Name and Description both return the
        /// name.
        /// </summary>
        public int Id
        {
            get { return _id; }
        }

        public int ParameterId
        {
            get { return _id; }
        }

        public virtual string Name
        {
            get { return _name; }
        }

        public int ConnectionId
        {
            get { return _connectionId; }
        }

        public int SourceAddress
        {
            get { return _sourceAddress; }
        }

        /// <summary>Null for a parameter the metadata does not define; it is then shown unconverted.</summary>
        public virtual IParameterDefinition Definition
        {
            get { return _definition; }
            set { _definition = value; }
        }

        /// <summary>The value as read; null until a value is set.</summary>
        public IParameterValue ParameterValue
        {
            get { return _parameterValue; }
            // Setting the value here leaves LastReadStatus unchanged, unlike SetValue, so HasValue
            // still follows the earlier status.
            set { _parameterValue = value; }
        }

        public bool HasValue
        {
            // A value whose read status is an error counts as no value: a stored value with
            // ParameterReadBlocked gives HasValue false and RawValue null.
            get { return _parameterValue != null && _lastReadStatus == ECMServicesErrorCodes.NoError; }
        }

        public ECMServicesErrorCodes LastReadStatus
        {
            get { return _lastReadStatus; }
            internal set { _lastReadStatus = value; }
        }

        public ECMServicesErrorCodes LastWriteStatus
        {
            get { return _lastWriteStatus; }
            internal set { _lastWriteStatus = value; }
        }

        public string Description
        {
            get { return _name; }
        }

        public int LastSourceAddress
        {
            get { return _sourceAddress; }
        }

        /// <summary>Limits as the dependency evaluation last gave them (none until then).</summary>
        public string MaxDisplayValue { get; internal set; }

        public string MinDisplayValue { get; internal set; }

        public string MaxRawValueForLimit { get; internal set; }

        public string MinRawValueForLimit { get; internal set; }

        public int MaxLimitParameterID { get; internal set; }

        public int MinLimitParameterID { get; internal set; }

        public int UnitsFamilyId
        {
            // Without a definition the unit family id is 0.
            get { return _definition == null ? 0 : _definition.UnitFamilyId; }
        }

        public virtual object RawValue
        {
            get { return HasValue ? _parameterValue.ValueAs<object>() : null; }
        }

        public virtual T RawValueAs<T>()
        {
            // Unlike RawValue, this does not check HasValue: it converts a value stored with an
            // error status, and it throws NullReferenceException before any value is set.
            return _parameterValue.ValueAs<T>();
        }

        public virtual string DisplayValue
        {
            get
            {
                if (_definition == null)
                {
                    // A null RawValue becomes an empty string here, and 12.5 becomes "12.5"
                    // whatever the current culture.
                    return System.Convert.ToString(RawValue, System.Globalization.CultureInfo.InvariantCulture);
                }
                return ValueConverter.GetDisplayValue(_definition, RawValue, _connectionId, _sourceAddress);
            }
        }

        public virtual int UnitId
        {
            get
            {
                if (_definition == null)
                {
                    return 0;
                }
                // ValueConverter fills in the flag, but it is not used; only the unit id is
                // returned.
                bool isConvertableUnitFamily = false;
                return ValueConverter.GetCurrentUnitId(_definition, ref isConvertableUnitFamily);
            }
        }

        /// <summary>Takes the value read (or written); its read status becomes the parameter's.</summary>
        public virtual void SetValue(IParameterValue value)
        {
            // The status comes from the value, so a failed read replaces the old status and
            // HasValue turns false even though the value is kept.
            _lastReadStatus = value.ReadStatus;
            _parameterValue = value;
        }

        public override string ToString()
        {
            // Gives, for example, "Name = 12.5"; with no value, the display part is made from a
            // null raw value.
            return _name + " = " + DisplayValue;
        }
    }
}
