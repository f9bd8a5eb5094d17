using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace EcuModuleAccess
{
    /// <summary>
    /// The value of one token as a source gave it, or of an array with its elements as children.
    /// Only a successful read makes one, so its read and write statuses are NoError.
    /// </summary>
    internal class TokenValue : IParameterValue
    {
        private readonly int token;
        private readonly object value;
        private readonly List<IParameterValue> children;

        public TokenValue(int token, object value, ParameterValueType valueType, int index, IEnumerable<IParameterValue> children)
        {
            this.token = token;
            this.value = value;
            this.ValueType = valueType;
            this.Index = index;
            this.children = children == null ? null : children.ToList();
        }

        public ParameterValueType ValueType { get; private set; }

        public int Index { get; private set; }

        public int ChildCount
        {
            get { return this.children == null ? 0 : this.children.Count; }
        }

        /// <summary>Null when the value is not an array.</summary>
        public IEnumerable<IParameterValue> Child
        {
            get { return this.children; }
        }

        public ECMServicesErrorCodes ReadStatus
        {
            get { return ECMServicesErrorCodes.NoError; }
        }

        public ECMServicesErrorCodes WriteStatus
        {
            get { return ECMServicesErrorCodes.NoError; }
        }

        public T ParameterAs<T>()
        {
            return ConvertTo<T>(this.token);
        }

        public T ValueAs<T>()
        {
            return ConvertTo<T>(this.value);
        }

        public IEnumerable<T> ValueAsCollection<T>()
        {
            return this.children == null ? new List<T>() : this.children.Select(child => child.ValueAs<T>()).ToList();
        }

        public IParameterValue CreateClone()
        {
            return new TokenValue(this.token, this.value, this.ValueType, this.Index, this.children == null ? null : this.children.Select(child => child.CreateClone()));
        }

        public override string ToString()
        {
            return Convert.ToString(this.value, CultureInfo.InvariantCulture);
        }

        private static T ConvertTo<T>(object item)
        {
            if (item == null || item is T)
            {
                return (T)item;
            }
            Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(item, target, CultureInfo.InvariantCulture);
        }
    }
}
