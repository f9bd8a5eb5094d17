using System.Collections.Generic;
using System.Globalization;
using Torlalor.INSITE.Kernel.DataServices.DataDefinitions;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.Kernel.MetadataServices;

namespace Torlalor.INSITE.Kernel.DataServices
{
    /// <summary>
    /// Makes the parameter objects of one connection from the values read, with their definitions
    /// from the parameter metadata, and keeps the last one of each parameter and ECU for reads
    /// that need not go to the ECU. One factory a connection (GetParameterFactory); the metadata
    /// and connections are shared, set by DataServices.
    /// </summary>
    internal class ParameterFactory : IParameterFactory
    {
        private static readonly Dictionary<int, ParameterFactory> ParameterFactoryMap = new Dictionary<int, ParameterFactory>();

        private readonly object _synchObj = new object();
        private readonly int _connectionId;

        /// <summary>Source address, then parameter id, to the parameter last read.</summary>
        private readonly Dictionary<int, Dictionary<int, Parameter>> _parameterCache = new Dictionary<int, Dictionary<int, Parameter>>();

        private ParameterFactory(int connectionId)
        {
            _connectionId = connectionId;
        }

        public static IParameterMetadataProvider ParameterMetadataProvider { get; set; }

        public static IConnections Connections { get; set; }

        /// <summary>The connection's factory, made on first use.</summary>
        public static ParameterFactory GetParameterFactory(int connectionId)
        {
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

        /// <summary>Drops the connection's factory and the parameters it kept.</summary>
        public static void CloseFactory(int connectionId)
        {
            lock (ParameterFactoryMap)
            {
                ParameterFactoryMap.Remove(connectionId);
            }
        }

        /// <summary>The protocol the data services speak on the connection.</summary>
        public static Protocol GetProtocol(IConnection connection)
        {
            switch (connection.ConnectionType)
            {
                case ConnectionType.Simulator:
                    return Protocol.Simulator;
                case ConnectionType.Image:
                    return Protocol.Image;
                default:
                    return Protocol.J1939;
            }
        }

        public int ConnectionId
        {
            get { return _connectionId; }
        }

        /// <summary>
        /// The parameter's definition for the type of the ECU at the source address; null when the
        /// metadata has none.
        /// </summary>
        public IParameterDefinition GetParameterDefinition(int sourceAddress, int parameterId)
        {
            return ParameterMetadataProvider == null ? null : ParameterMetadataProvider.GetParameterDefinition(GetECUType(sourceAddress), parameterId);
        }

        public string GetParameterNameFromParameterId(int sourceAddress, int parameterId)
        {
            IParameterDefinition definition = GetParameterDefinition(sourceAddress, parameterId);
            return definition != null ? definition.Name : parameterId.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The parameter with the value read (an unread value carries its error); it replaces the
        /// one kept for the parameter and ECU.
        /// </summary>
        public Parameter CreateParameter(int sourceAddress, int parameterId, IParameterValue value)
        {
            Parameter parameter = CreateEmptyParameter(sourceAddress, parameterId);
            parameter.SetValue(value);
            lock (_synchObj)
            {
                Dictionary<int, Parameter> parameters;
                if (!_parameterCache.TryGetValue(sourceAddress, out parameters))
                {
                    parameters = new Dictionary<int, Parameter>();
                    _parameterCache.Add(sourceAddress, parameters);
                }
                parameters[parameterId] = parameter;
            }
            return parameter;
        }

        /// <summary>A parameter with its definition and no value.</summary>
        public Parameter CreateEmptyParameter(int sourceAddress, int parameterId)
        {
            IParameterDefinition definition = GetParameterDefinition(sourceAddress, parameterId);
            string name = definition != null ? definition.Name : parameterId.ToString(CultureInfo.InvariantCulture);
            return new Parameter(parameterId, _connectionId, sourceAddress, name, definition);
        }

        /// <summary>The parameter last read from the ECU; null when it was not read yet.</summary>
        public Parameter GetParameter(int sourceAddress, int parameterId)
        {
            lock (_synchObj)
            {
                Dictionary<int, Parameter> parameters;
                Parameter parameter;
                return _parameterCache.TryGetValue(sourceAddress, out parameters) && parameters.TryGetValue(parameterId, out parameter) ? parameter : null;
            }
        }

        public Group CreateGroup(int groupId)
        {
            return new Group { Id = groupId };
        }

        #region IParameterFactory

        public IParameter CreateParameter(int parameterId)
        {
            return CreateEmptyParameter(0, parameterId);
        }

        public IParameterValue CreateParameterValue(int connectionId, Protocol protocol)
        {
            return new ParameterValue(null, null, ECMServicesAPI.ParameterValueType.Unknown);
        }

        public IParameter GetParameter(int connectionId, int sourceAddress, int parameterId)
        {
            return GetParameterFactory(connectionId).GetParameter(sourceAddress, parameterId);
        }

        public IParameter UpdateParameter(int connectionId, int sourceAddress, int parameterId, object paramValue)
        {
            IParameterValue value = paramValue as IParameterValue ?? new ParameterValue(parameterId, paramValue, ECMServicesAPI.ParameterValueType.Unknown);
            return GetParameterFactory(connectionId).CreateParameter(sourceAddress, parameterId, value);
        }

        public IParameterValues GenerateParameterValues(Protocol protocol, IList<IParameter> parameters)
        {
            var values = new ParameterValues();
            foreach (IParameter parameter in parameters)
            {
                Parameter kernelParameter = parameter as Parameter;
                values.Add(kernelParameter != null && kernelParameter.ParameterValue != null
                    ? kernelParameter.ParameterValue
                    : new ParameterValue(parameter.Id, parameter.RawValue, ECMServicesAPI.ParameterValueType.Unknown, parameter.LastReadStatus));
            }
            return values;
        }

        #endregion

        /// <summary>The type of the connection's ECU at the source address; 0 when there is none.</summary>
        private int GetECUType(int sourceAddress)
        {
            IConnection connection = Connections == null ? null : Connections.Get(_connectionId);
            if (connection == null || connection.Systems == null)
            {
                return 0;
            }
            foreach (ISystem system in connection.Systems)
            {
                IECU ecu = system.GetECUByAddress(sourceAddress);
                if (ecu != null)
                {
                    return ecu.ECUType;
                }
            }
            return 0;
        }
    }
}
