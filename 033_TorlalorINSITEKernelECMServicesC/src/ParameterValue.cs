/*
 * Holds one parameter reference and its value as plain objects, and converts either to the
 * caller's type only when asked. An array or structure value keeps its elements as child values,
 * which are cloned recursively along with their parent. ParameterValues is a plain list of such
 * values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypes
{
    /// <summary>
    /// The value of one parameter as read from (or written to) an ECU: the parameter (id or name),
    /// the value, and the outcome of the read and the write. An array or structure value holds its
    /// elements as children.
    /// </summary>
    public class ParameterValue : IParameterValue
    {
        /// <summary>
        /// Either an IParameter or a plain id or name; Parameter gives null unless it is an
        /// IParameter.
        /// </summary>
        private readonly object _parameter;
        private readonly object _value;
        private readonly List<IParameterValue> _children;

        public ParameterValue(object parameter, object value, ParameterValueType valueType,
            ECMServicesErrorCodes readStatus = ECMServicesErrorCodes.NoError, ECMServicesErrorCodes writeStatus = ECMServicesErrorCodes.NoError,
            int index = 0, IEnumerable<IParameterValue> children = null)
        {
            _parameter = parameter;
            _value = value;
            ValueType = valueType;
            ReadStatus = readStatus;
            WriteStatus = writeStatus;
            Index = index;
            // The children are copied into a new list, so later changes to the caller's sequence
            // do not reach this value; null gives an empty list and a ChildCount of 0.
            _children = children == null ? new List<IParameterValue>() : children.ToList();
        }

        public ParameterValueType ValueType { get; private set; }

        public int Index { get; private set; }

        public int ChildCount
        {
            get { return _children.Count; }
        }

        public IEnumerable<IParameterValue> Child
        {
            get { return _children; }
        }

        public ECMServicesErrorCodes ReadStatus { get; private set; }

        public ECMServicesErrorCodes WriteStatus { get; private set; }

        /// <summary>
        /// The protocol the value was read with; set by the reader that made it.
        /// </summary>
        public Protocol Protocol { get; set; }

        public T ParameterAs<T>()
        {
            return ConvertTo<T>(_parameter);
        }

        public T ValueAs<T>()
        {
            return ConvertTo<T>(_value);
        }

        public IEnumerable<IParameterValue> ValueAsCollection()
        {
            return _children;
        }

        public IEnumerable<T> ValueAsCollection<T>()
        {
            // ToList converts every child at once, so a child whose value cannot be converted
            // throws here, not while the result is enumerated.
            return _children.Select(child => child.ValueAs<T>()).ToList();
        }

        public IParameterValue CreateClone()
        {
            // The children are cloned through their own CreateClone, but the parameter and value
            // objects are shared with the original. Protocol is copied, while SourceAddress is not
            // and TimeStamp becomes the time of cloning.
            return new ParameterValue(_parameter, _value, ValueType, ReadStatus, WriteStatus, Index, _children.Select(child => child.CreateClone())) { Protocol = Protocol };
        }

        public override string ToString()
        {
            // The invariant culture keeps 1.5 as "1.5" on any machine locale.
            return Convert.ToString(_value, CultureInfo.InvariantCulture);
        }

        /// <summary>A value that holds nothing.</summary>
        public static readonly ParameterValue Empty = new ParameterValue(null, null, ParameterValueType.Unknown);

        public string Value
        {
            get { return ToString(); }
        }

        public IParameter Parameter
        {
            get { return _parameter as IParameter; }
        }

        public int SourceAddress { get; set; }

        /// <summary>
        /// The local time at which the value was created.
        /// </summary>
        public DateTime TimeStamp { get; set; } = DateTime.Now;

        /// <summary>
        /// An item that is already a T is returned as it is. For a nullable T, the conversion
        /// targets the underlying type, so ValueAs&lt;int?&gt;() on "42" gives 42. Enums are parsed
        /// from the item's invariant text, which takes a member name or a number. Other types go
        /// through Convert.ChangeType, which throws when the item cannot be converted.
        /// </summary>
        private static T ConvertTo<T>(object item)
        {
            if (item == null || item is T)
            {
                return (T)item;
            }
            Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target.IsEnum)
            {
                return (T)Enum.Parse(target, Convert.ToString(item, CultureInfo.InvariantCulture));
            }
            return (T)Convert.ChangeType(item, target, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The values of several parameters in one list.
    /// </summary>
    public class ParameterValues : List<IParameterValue>, IParameterValues
    {
        public ParameterValues()
        {
        }

        /// <summary>
        /// The given values are copied into the new list in their order.
        /// </summary>
        public ParameterValues(IEnumerable<IParameterValue> values) : base(values)
        {
        }
    }
}
