/*
 * Keeps one ParameterFactory per connection id in a static map, and each factory caches Parameter
 * objects by source address and then parameter id, so repeated reads and writes reach the same
 * object. The static Connections and ParameterDefinitions are shared by all factories and are read
 * only when a parameter is built, so a parameter built before they are set keeps a null Definition
 * until CloseFactory clears the cache. ParameterFactoryProxy turns interface calls that carry a
 * connection id into calls on that connection's factory, creating the factory if needed. The map
 * lock guards creating and removing factories; each factory's own lock guards its cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45.DataDefinitions;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    class ParameterFactory
    {
        /// <summary>
        /// Keyed by connection id and guarded by locking this dictionary itself, not _synchObj.
        /// </summary>
        private static Dictionary<int, ParameterFactory> ParameterFactoryMap = new Dictionary<int, ParameterFactory>();

        /// <summary>
        /// Static, so every factory resolves connections through the same instance; Definition
        /// reads it without a lock.
        /// </summary>
        private static IConnections _connections;
        private static IParameterDefinitions _iParameterDefinitions;


        /// <summary>
        /// One lock per factory, so cache work on one connection does not block another.
        /// </summary>
        private object _synchObj = new object();
        private int _connectionId = 0;
        /// <summary>
        /// Copied into each Parameter as it is built; setting it later reaches only parameters
        /// built afterwards, not cached ones.
        /// </summary>
        private DependencyEvaluator _dependencyEvaluator = null;
        /// <summary>
        /// Outer key is the source address, inner key the parameter id.
        /// </summary>
        private Dictionary<int, Dictionary<int, Parameter>> _parameterCache = null;

        public static IConnections Connections
        {
            get
            {
                return _connections;
            }
            set
            {
                _connections = value;
            }
        }

        public static IParameterDefinitions ParameterDefinitions
        {
            get
            {
                return _iParameterDefinitions;
            }
            set
            {
                _iParameterDefinitions = value;
            }
        }

        /// <summary>
        /// The factory of the connection, made on first use.
        /// </summary>
        public static ParameterFactory GetParameterFactory(int connectionId)
        {
            // The check and the add happen under one lock, so two threads asking for the same id
            // get the same factory.
            lock (ParameterFactoryMap)
            {
                ParameterFactory factory;
                if (!ParameterFactoryMap.TryGetValue(connectionId, out factory))
                {
                    factory = new ParameterFactory(connectionId);
                    ParameterFactoryMap.Add(connectionId, factory);
                }
                return factory;
            }
        }

        public static void CloseFactory(int connectionId)
        {
            lock (ParameterFactoryMap)
            {
                ParameterFactory factory;
                if (ParameterFactoryMap.TryGetValue(connectionId, out factory))
                {
                    // The cache is cleared before removal; a caller still holding this factory can
                    // use it and will rebuild parameters, while the next GetParameterFactory call
                    // makes a new factory.
                    factory.ResetParameters();
                    ParameterFactoryMap.Remove(connectionId);
                }
            }
        }

        /// <summary>
        /// Private, so factories come only from GetParameterFactory.
        /// </summary>
        private ParameterFactory(int connectionId)
        {
            _connectionId = connectionId;
            _parameterCache = new Dictionary<int, Dictionary<int, Parameter>>();
        }

        private void ResetParameters()
        {
            lock (_synchObj)
            {
                _parameterCache.Clear();
            }
        }

        public int ConnectionId
        {
            get
            {
                return _connectionId;
            }
        }

        public DependencyEvaluator DependencyEvaluator
        {
            get
            {
                return _dependencyEvaluator;
            }
            set
            {
                _dependencyEvaluator = value;
            }
        }

        /// <summary>
        /// The parameter of the source kept by this factory, made on first use; its value is the
        /// last one read or written.
        /// </summary>
        public Parameter GetParameter(int sourceAddress, int parameterId)
        {
            // Both lookups and the build run under the lock, so each address and id pair gets one
            // Parameter, and Definition is resolved while the lock is held.
            lock (_synchObj)
            {
                Dictionary<int, Parameter> parameters;
                if (!_parameterCache.TryGetValue(sourceAddress, out parameters))
                {
                    parameters = new Dictionary<int, Parameter>();
                    _parameterCache.Add(sourceAddress, parameters);
                }
                Parameter parameter;
                if (!parameters.TryGetValue(parameterId, out parameter))
                {
                    parameter = BuildParameter(sourceAddress, parameterId);
                    parameters.Add(parameterId, parameter);
                }
                return parameter;
            }
        }

        public Parameter UpdateParameter(int sourceAddress, int parameterId, IParameterValue paramValue, bool applyDecimalPrecision)
        {
            // Writes into the cached parameter, so a later GetParameter for the same pair returns
            // the parameter holding this value; SetValue itself runs outside the factory lock.
            Parameter parameter = GetParameter(sourceAddress, parameterId);
            parameter.SetValue(paramValue, this, applyDecimalPrecision);
            return parameter;
        }

        /// <summary>
        /// The object overload; AddLogicalParameter and the proxy's UpdateParameter calls reach
        /// this one.
        /// </summary>
        public Parameter UpdateParameter(int sourceAddress, int parameterId, object paramValue, bool applyDecimalPrecision)
        {
            Parameter parameter = GetParameter(sourceAddress, parameterId);
            parameter.SetValue(paramValue, this, applyDecimalPrecision);
            return parameter;
        }

        /// <summary>
        /// A parameter that holds the value given, not one read from the ECU; the factory does not
        /// keep it.
        /// </summary>
        public Parameter CreateLogicalParameter(int sourceAddress, int parameterId, object paramValue, bool applyDecimalPrecision)
        {
            // Not added to the cache: after CreateLogicalParameter(5, 100, 7, false),
            // GetParameter(5, 100) builds or returns a different Parameter that does not hold 7.
            Parameter parameter = BuildParameter(sourceAddress, parameterId);
            parameter.SetValue(paramValue, this, applyDecimalPrecision);
            return parameter;
        }

        public Parameter CreateLogicalDateTimeParameter(int sourceAddress, int parameterId, object paramValue, bool applyDecimalPrecision, bool realTimeType)
        {
            // Built like BuildParameter but as a DateTimeParameter, and likewise not cached.
            Parameter parameter = new DateTimeParameter(parameterId, _connectionId, sourceAddress) { Definition = Definition(sourceAddress, parameterId), DependencyEvaluator = _dependencyEvaluator };
            parameter.SetValue(paramValue, this, applyDecimalPrecision);
            return parameter;
        }

        private Parameter BuildParameter(int sourceAddress, int parameterId)
        {
            // Definition is looked up here once; the cached parameter keeps it even if the
            // definitions change later.
            return new Parameter(parameterId, _connectionId, sourceAddress) { Definition = Definition(sourceAddress, parameterId), DependencyEvaluator = _dependencyEvaluator };
        }

        /// <summary>
        /// The definition of the parameter for the ECU type (its detect type) at the source
        /// address; null without definitions or an ECU there.
        /// </summary>
        private IParameterDefinition Definition(int sourceAddress, int parameterId)
        {
            // A null connection set or an unknown connection id gives a null connection and so a
            // null definition.
            IConnection connection = _connections == null ? null : _connections.Get(_connectionId);
            // Systems are searched in order and the first one whose GetECUByAddress returns
            // non-null wins, so an address found in two systems resolves to the earlier one.
            IECU ecu = connection == null || connection.Systems == null ? null : connection.Systems.Select(system => system.GetECUByAddress(sourceAddress)).FirstOrDefault(found => found != null);
            return _iParameterDefinitions == null || ecu == null ? null : _iParameterDefinitions.GetParameterDefinition(ecu.ECUDetectType, parameterId);
        }

        /// <summary>
        /// The value in the type of its value type: an int for Integer, a decimal for Decimal, the
        /// elements for an Array, else the value as read.
        /// </summary>
        public object GenericValueCreator(IParameterValue value)
        {
            switch (value.ValueType)
            {
                case ParameterValueType.Integer:
                    return value.ValueAs<int>();
                case ParameterValueType.Decimal:
                    return value.ValueAs<decimal>();
                case ParameterValueType.DateTime:
                    return value.ValueAs<DateTime>();
                case ParameterValueType.Array:
                    // Recurses on each child, so an Array of two Integer children becomes a
                    // List<object> holding two boxed ints, and nested arrays become nested lists.
                    return value.Child.Select(child => GenericValueCreator(child)).ToList();
                default:
                    return value.ValueAs<object>();
            }
        }

        /// <summary>The value type of a value given as a plain object.</summary>
        public ParameterValueType ParameterValueTypeGenericCast(object value)
        {
            // bool is reported as Integer, and long and uint are Integer as well even when their
            // value is outside the int range.
            if (value is int || value is long || value is short || value is byte || value is uint || value is bool)
                return ParameterValueType.Integer;
            if (value is decimal || value is double || value is float)
                return ParameterValueType.Decimal;
            // Checked before IEnumerable because a string is enumerable and would otherwise be
            // reported as Array.
            if (value is string)
                return ParameterValueType.String;
            if (value is DateTime)
                return ParameterValueType.DateTime;
            if (value is System.Collections.IEnumerable)
                return ParameterValueType.Array;
            // Also the result for null, since every is test fails on null.
            return ParameterValueType.Unknown;
        }
    }

    /// <summary>
    /// Holds no state; every call looks up the factory for its connection id.
    /// </summary>
    class ParameterFactoryProxy : IParameterFactory
    {
        public ParameterFactoryProxy()
        {
        }

        public void AddLogicalParameter<T>(int connectionId, int sourceAddress, int parameter, T parameterValue)
        {
            // The cast to object selects the object overload even when T is an IParameterValue,
            // and decimal precision is never applied here.
            ParameterFactory.GetParameterFactory(connectionId).UpdateParameter(sourceAddress, parameter, (object)parameterValue, false);
        }

        public IParameter GetParameter(int connectionId, int sourceAddress, int parameterId)
        {
            return ParameterFactory.GetParameterFactory(connectionId).GetParameter(sourceAddress, parameterId);
        }

        public IParameter UpdateParameter(int connectionId, int sourceAddress, int parameterId, object paramValue)
        {
            // Same as the overload below with applyDecimalPrecision set to false.
            return ParameterFactory.GetParameterFactory(connectionId).UpdateParameter(sourceAddress, parameterId, paramValue, false);
        }

        public IParameter UpdateParameter(int connectionId, int sourceAddress, int parameterId, object paramValue, bool applyDecimalPrecision)
        {
            return ParameterFactory.GetParameterFactory(connectionId).UpdateParameter(sourceAddress, parameterId, paramValue, applyDecimalPrecision);
        }

        public IParameter CreateLogicalParameter(int connectionId, int sourceAddress, int parameterId, object paramValue, bool applyDecimalPrecision)
        {
            return ParameterFactory.GetParameterFactory(connectionId).CreateLogicalParameter(sourceAddress, parameterId, paramValue, applyDecimalPrecision);
        }
    }
}
