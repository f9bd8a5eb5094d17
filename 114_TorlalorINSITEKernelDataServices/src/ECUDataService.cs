/*
 * Serves one connection's ECU data by building shared helpers and keeping them pointed at the
 * current ECU. InitializeHelperComponents creates one dependency evaluator and one desired value
 * manager and hands them, with the connection's parameter factory, to the reader and the writer;
 * the operator gets only the factory. The ECUId setter updates the base class's callbacks for the
 * current source address and then moves the desired value manager there. Dependency checks and the
 * group and property queries run against that current address, the latter through
 * ParameterProperties.
 */
using System.Collections.Generic;
using System.Threading;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.EvaluatorServices;

namespace Torlalor.INSITE.Kernel.DataServices
{
    /// <summary>
    /// The data service of the Torlalor ECUs of one connection: reads and writes the parameters
    /// of the current ECU (ECUId, at first the system's primary ECU), judging dependencies through
    /// the connection's dependency definition provider.
    /// </summary>
    internal class ECUDataService : DataService, IECUDataService
    {
        /// <summary>
        /// Looks up names through a lambda that reads _parameterFactory and
        /// _currentECUSourceAddress on each call, so after an ECUId change the names come from the
        /// new ECU.
        /// </summary>
        private readonly Torlalor.INSITE.Kernel.DataServices.ParameterProperties _parameterProperties;

        /// <summary>
        /// Static, so one count runs across all instances; it starts at 0, so the first id given is
        /// 1.
        /// </summary>
        private static int s_nextId = 0;

        public ECUDataService(IConnection connection, IReader reader, IWriter writer, IOperator operExec, IDependencyDefinitionProvider depDefProvider, INonStandardEntityEvaluator nonStandardEntityEvaluator)
            : base(connection, reader, writer, operExec, depDefProvider, nonStandardEntityEvaluator)
        {
            _parameterProperties = new Torlalor.INSITE.Kernel.DataServices.ParameterProperties(id => _parameterFactory.GetParameterNameFromParameterId(_currentECUSourceAddress, id));
            _Id = NextId();
            // When the connection has no systems, ECUId is not set here, so the setter and its
            // updates do not run.
            if (connection.Systems != null && connection.Systems.Count > 0)
            {
                ECUId = connection.Systems[0].PrimaryECUId;
            }
        }

        /// <summary>The next data service id; ECU and system data services share the count.</summary>
        internal static int NextId()
        {
            // Interlocked.Increment gives concurrent constructions distinct ids: the first two
            // services made get 1 and 2, in whichever order they finish.
            return Interlocked.Increment(ref s_nextId);
        }

        /// <summary>
        /// Choosing another ECU of the connection points the reads, writes and desired values at
        /// its source address.
        /// </summary>
        public override int ECUId
        {
            get
            {
                return _currentECUId;
            }
            set
            {
                _currentECUId = value;
                UpdateCallbacksForCurrentSourceAddress();
                // This runs after the callback update, so the desired value manager takes the
                // source address as it stands after that call.
                _desiredValueManager.SourceAddress = _currentECUSourceAddress;
            }
        }

        public override bool IsReadBlocked(int parameterId)
        {
            return _dependencyEvaluator.IsReadBlocked(_currentECUSourceAddress, parameterId);
        }

        public IList<int> CheckGroupWriteDependencies(ref IList<int> parameterIds)
        {
            return _dependencyEvaluator.CheckGroupWriteDependencies(_currentECUSourceAddress, ref parameterIds);
        }

        protected override void InitializeHelperComponents(IReader reader, IWriter writer, IOperator operExec, IDependencyDefinitionProvider depDefProvider, INonStandardEntityEvaluator nonStandardEntityEvaluator)
        {
            _parameterFactory = ParameterFactory.GetParameterFactory(_connection.ConnectionId);
            // The as cast gives null for any other INonStandardEntityEvaluator implementation, and
            // that null is then passed to the reader and the writer.
            _nonStandardEntityEvaluator = nonStandardEntityEvaluator as NonStandardEntityEvaluator;
            // A null provider is accepted here: the evaluator then blocks nothing and reports no
            // dependencies.
            _dependencyEvaluator = new DependencyEvaluator(depDefProvider);
            _desiredValueManager = new DesiredValueManager(_connection.ConnectionId, _parameterFactory, depDefProvider);
            _reader = new ECUDataReader(_connection, reader, _dependencyEvaluator, _nonStandardEntityEvaluator, _parameterFactory);
            // The writer gets the same evaluator and desired value manager that the service uses
            // for its own checks.
            _writer = new DataWriter(_connection, writer, _dependencyEvaluator, _nonStandardEntityEvaluator, _parameterFactory, _desiredValueManager);
            _operator = new OperationExecutioner(_connection, operExec, _parameterFactory);
        }

        public List<int> Get4555ParameterGroup(int parameterId) { return _parameterProperties.Get4555ParameterGroup(parameterId); }

        public Dictionary<int, int> Get4555ParameterGroupAsDictionary(int parameterId) { return _parameterProperties.Get4555ParameterGroupAsDictionary(parameterId); }

        public Dictionary<int, IParameterProperty> FetchConnectableProperties(List<int> parameterIds, int connectionId) { return _parameterProperties.FetchConnectableProperties(parameterIds, connectionId); }

        public IParameterProperty GetParameterProperty(int parameterId) { return _parameterProperties.GetParameterProperty(parameterId); }

        public IDictionary<int, IParameterProperty> Properties { get { return _parameterProperties.Properties; } }
    }
}
