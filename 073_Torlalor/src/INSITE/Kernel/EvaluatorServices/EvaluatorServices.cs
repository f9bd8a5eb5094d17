using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.CustomEvaluators;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.MessageLogger;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Torlalor.INSITE.Kernel.EvaluatorServices
{
    /// <summary>
    /// This class implements IEvaluatorServices and
    /// provides access to the registered IDependencyDefinitionProvider
    /// and INonStandardEntityEvaluator instances: one of each for every connected connection.
    /// </summary>
    public class EvaluatorServices : IEvaluatorServices
    {
        /// <summary>
        /// Both tables are keyed by controller connection ID, and each ID maps to at most one
        /// provider or evaluator. The two tables are independent, so a connection may have one
        /// without the other.
        /// </summary>
        private Dictionary<int, IDependencyDefinitionProvider> m_dependencyDefinitionProviders;
        private Dictionary<int, INonStandardEntityEvaluator> m_nonStandardEntityEvaluators;

        private IMetadataServices m_metadataServices;
        private IParameterMetadataProvider m_parameterMetadataProvider;
        private IConfigMetadataProvider m_configMetadataProvider;
        private IConnector m_commConnector;
        private IConnections m_connections;
        private IDataServices m_dataServices;
        private IParameterFactory m_eventSystemParameterFactory;

        /// <summary>
        ///  Constructor - initialize a new instance of the EvaluatorServices class.
        /// </summary>
        public EvaluatorServices()
        { }

        /// <summary>
        /// Initialize the EvaluatorServices.
        /// </summary>
        /// <param name="metadataServices">The IMetadataServices to register.</param>
        /// <param name="parameterMetadataProvider">The IParameterMetadataProvider to register.</param>
        /// <param name="configMetadataProvider">The IConfigMetadataProvider to register</param>
        /// <param name="connections">The IConnections needed for the CAN message service.</param>
        /// <param name="connector">The IConnector to register.</param>
        /// <param name="dataServices">The IDataServices to register.</param>
        /// <param name="parameterFactory">The IParameterFactory to register.</param>
        public void Initialize(IMetadataServices metadataServices, IParameterMetadataProvider parameterMetadataProvider, IConfigMetadataProvider configMetadataProvider,
            IConnections connections, IConnector connector, IDataServices dataServices, IParameterFactory parameterFactory)
        {
            // The lookup tables exist only after this call, so calling either getter before
            // Initialize throws a NullReferenceException. Calling Initialize again replaces both
            // tables, which drops every provider and evaluator registered before it.
            m_dependencyDefinitionProviders = new Dictionary<int, IDependencyDefinitionProvider>();
            m_nonStandardEntityEvaluators = new Dictionary<int, INonStandardEntityEvaluator>();

            // The references are stored as given, with no null check. A null argument here shows
            // up only later, when the code that uses that service runs.
            m_metadataServices = metadataServices;
            m_parameterMetadataProvider = parameterMetadataProvider;
            m_configMetadataProvider = configMetadataProvider;
            m_commConnector = connector;
            m_connections = connections;
            m_dataServices = dataServices;
            m_eventSystemParameterFactory = parameterFactory;

            // Connections connected now are registered here; a connection connected later is
            // registered when its provider or evaluator is first asked for.
            foreach (IConnection connection in m_connections)
            {
                Register(connection.ConnectionId);
            }
        }

        /// <summary>
        /// Creates the dependency definition provider and the non-standard entity evaluator of a
        /// connected connection, once.
        /// </summary>
        private void Register(int connectionId)
        {
            if (m_dependencyDefinitionProviders.ContainsKey(connectionId))
            {
                return;
            }
            foreach (IConnection connection in m_connections)
            {
                if (connection.ConnectionId == connectionId && connection.IsConnected)
                {
                    m_dependencyDefinitionProviders[connectionId] = new DependencyDefinitionProvider(m_parameterMetadataProvider, m_configMetadataProvider,
                        m_commConnector.GetReader(connectionId), connection);
                    m_nonStandardEntityEvaluators[connectionId] = new NonStandardEntityEvaluator(connectionId, m_commConnector, m_configMetadataProvider,
                        m_parameterMetadataProvider, m_eventSystemParameterFactory);
                }
            }
        }

        /// <summary>
        /// Return an IDependencyDefinitionProvider that was previously registered.
        /// </summary>
        /// <param name="connectionId">The connection ID that the IDependencyDefinitionProvider was registered for.</param>
        /// <returns>An instance of IDependencyDefinitionProvider for the connection ID, or
        /// null if an IDependencyDefinitionProvider was not registered for the connection ID.</returns>
        public IDependencyDefinitionProvider GetDependencyDefinitionProvider(int connectionId)
        {
            // Callers must handle a null return, because a missing or unconnected connection ID is
            // reported as null rather than by a KeyNotFoundException.
            Register(connectionId);
            return (m_dependencyDefinitionProviders.ContainsKey(connectionId)) ? m_dependencyDefinitionProviders[connectionId] : null;
        }

        /// <summary>
        /// Return an INonStandardEntityEvaluator that was previously registered.
        /// </summary>
        /// <param name="connectionId">The connection ID that the INonStandardEntityEvaluator was registered for.</param>
        /// <returns>An instance of INonStandardEntityEvaluator for the connection ID, or
        /// null if an INonStandardEntityEvaluator was not registered for the connection ID.</returns>
        public INonStandardEntityEvaluator GetNonStandardEntityEvaluator(int connectionId)
        {
            // A connection ID with no evaluator gives null, so callers must treat null as "no
            // evaluator for non-standard entities" for that connection.
            Register(connectionId);
            return (m_nonStandardEntityEvaluators.ContainsKey(connectionId)) ? m_nonStandardEntityEvaluators[connectionId] : null;
        }
    }
}
