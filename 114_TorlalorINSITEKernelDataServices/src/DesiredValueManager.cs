using System;
using System.Collections.Generic;
using System.Globalization;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.EvaluatorServices;

namespace Torlalor.INSITE.Kernel.DataServices
{
    /// <summary>
    /// The values a user means to write (desired values) of one data service, kept raw; the
    /// dependency definition provider is told of each, so dependencies are judged against them.
    /// The ECU is the one at SourceAddress.
    /// </summary>
    internal class DesiredValueManager
    {
        private readonly int _connectionId;
        private readonly ParameterFactory _parameterFactory;
        private readonly IDependencyDefinitionProvider _provider;
        private readonly Dictionary<int, object> _desiredValues = new Dictionary<int, object>();

        public DesiredValueManager(int connectionId, ParameterFactory parameterFactory, IDependencyDefinitionProvider provider)
        {
            _connectionId = connectionId;
            _parameterFactory = parameterFactory;
            _provider = provider;
        }

        public int SourceAddress { get; set; }

        /// <summary>A display value is turned into the raw value first (see ValueConverter.GetRawValue).</summary>
        public void SetDesiredValue<T>(int parameterId, T desiredValue, bool valueIsRaw)
        {
            object rawValue = desiredValue;
            if (!valueIsRaw)
            {
                rawValue = ValueConverter.GetRawValue<object>(Definition(parameterId), Convert.ToString(desiredValue, CultureInfo.InvariantCulture), _connectionId, SourceAddress);
            }

            lock (_desiredValues)
            {
                _desiredValues[parameterId] = rawValue;
            }
            if (_provider != null)
            {
                _provider.SetDesiredValue(SourceAddress, parameterId, rawValue);
            }
        }

        /// <summary>The desired value, raw or as displayed; default(T) when none is set.</summary>
        public T GetDesiredValue<T>(int parameterId, bool rawValue)
        {
            object value;
            lock (_desiredValues)
            {
                if (!_desiredValues.TryGetValue(parameterId, out value))
                {
                    return default(T);
                }
            }
            if (!rawValue)
            {
                value = ValueConverter.GetDisplayValue(Definition(parameterId), value, _connectionId, SourceAddress);
            }
            return (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), CultureInfo.InvariantCulture);
        }

        public T GetRawValueForEnum<T>(int parameterId, string displayValue)
        {
            return (T)ValueConverter.GetRawValue<T>(Definition(parameterId), displayValue, _connectionId, SourceAddress);
        }

        public bool HasDesiredValue(int parameterId)
        {
            lock (_desiredValues)
            {
                return _desiredValues.ContainsKey(parameterId);
            }
        }

        public void ClearDesiredValue(int parameterId)
        {
            lock (_desiredValues)
            {
                _desiredValues.Remove(parameterId);
            }
            if (_provider != null)
            {
                _provider.ClearDesiredValue(SourceAddress, parameterId);
            }
        }

        /// <summary>
        /// The definition converting the value; a parameter the metadata does not define cannot
        /// be converted (ECMServicesException InvalidToken).
        /// </summary>
        private IParameterDefinition Definition(int parameterId)
        {
            IParameterDefinition definition = _parameterFactory.GetParameterDefinition(SourceAddress, parameterId);
            if (definition == null)
            {
                throw new ECMServicesException(ECMServicesErrorCodes.InvalidToken, "No definition of parameter " + parameterId);
            }
            return definition;
        }
    }
}
