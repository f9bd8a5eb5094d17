/*
 * Gives the system data service an ECU id that is set freely and blocks every read. It builds its
 * helpers around one dependency evaluator that the reader and writer share.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    /// <summary>
    /// Data service of the system of a connection: it carries no ECU of its own and every
    /// parameter read counts as blocked.
    /// </summary>
    internal class SystemDataService : DataService, ISystemDataService, IDataService
    {
        public SystemDataService(IConnection connection, IReader reader, IWriter writer, IDependencyEvaluator depDefProvider)
            : base(connection, reader, writer, depDefProvider)
        {
        }

        /// <summary>
        /// Nothing is checked on set, so any id, including zero or a negative one, is kept as
        /// given.
        /// </summary>
        public override int ECUId
        {
            get { return _currentECUId; }
            set { _currentECUId = value; }
        }

        public override bool IsReadBlocked(int parameterId)
        {
            // The answer ignores the parameter id and its dependencies.
            return true;
        }

        protected override void InitializeHelperComponents(IReader reader, IWriter writer, IDependencyEvaluator depDefProvider)
        {
            // The evaluator is made first because the reader and writer both take it. The reader
            // is an ECU data reader, even though this service is for the system.
            _dependencyEvaluator = new DependencyEvaluator(_connection.ConnectionId, depDefProvider);
            _reader = new ECUDataReader(_connection, reader, _dependencyEvaluator, _parameterFactory);
            _writer = new DataWriter(_connection, writer, _dependencyEvaluator, _parameterFactory, _desiredValueManager);
        }
    }
}
