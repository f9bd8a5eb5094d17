using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.Kernel.Utilities;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45.DataDefinitions;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
   /// <summary>
   /// Data service that routes dependency questions through a DependencyEvaluator built over the
   /// ECU dependency provider.
   /// </summary>
   internal class ECUDataService : DataService, IECUDataService
    {
        private readonly Torlalor.INSITE.Kernel.DataServices.ParameterProperties _parameterProperties;

        public ECUDataService(IConnection connection, IReader reader, IWriter writer, IDependencyEvaluator depDefProvider)
            : base(connection, reader, writer, depDefProvider)
        {
            _parameterProperties = new Torlalor.INSITE.Kernel.DataServices.ParameterProperties(id => _parameterFactory.GetParameter(CurrentSourceAddress, id).Name);
        }

        /// <summary>
        /// Reset value that is set to the ECURead data quality and the DependencyDefinitionProvider when reseting. 
        /// -1 indicates not initialized and never used.
        /// </summary>
        public override int ECUId
        {
            // Throws NullReferenceException if the reader is not an ECUDataReader.
            get
            {
                // -1 means not set and never used.
                return (_reader as ECUDataReader).ReadResetValue();
            }
            // Both the service and the reader are set to the same value so they stay in step.
            set
            {
                // A null cast result throws at WriteResetValue, since the reader must be an
                // ECUDataReader here.
                var ecuDataReader = (_reader as ECUDataReader);

                // Point the service at the ECU with straight assignment; reads and writes go to its source address
                _currentECUId = value;
                // Reset ECU Role with straight assignment.  Reset value is the ECU ID to change ECURead to "unread"
                ecuDataReader.WriteResetValue(value);
            }
        }

        /// <summary>
        /// Checks if a parameter has read block for all sources
        /// </summary>
        /// <param name="parameterId">Parameter ID which is checked for blockage</param>
        /// <returns>True is read is blocked, false otherwise</returns>
        public override bool IsReadBlocked(int parameterId)
        {
            // Ids of zero or less are rejected before any lookup.
            if (parameterId <= 0)
            {
                // Thrown rather than returning false, unlike the evaluator, which swallows
                // provider failures.
                throw new InSiteLocalizedException(new LocalizableString(this.GetType().FullName, "Invalid Paramter ID", MessageType.Critical));
            }

            // The source address found is not used; only the blocked flag matters here.
            int actualSa = -1;
            // The evaluator treats a provider exception as not blocked.
            return _dependencyEvaluator.IsReadBlocked(parameterId, out actualSa); // Assuming ParamID is unique in a given source
        }


        /// <summary>
        /// Check Group write dependencies for the list of parameters
        /// </summary>
        /// <param name="parameterIds">The list of parameter Ids</param>
        /// <returns>Group dependencies list if exists</returns>
        public IList<int> CheckGroupWriteDependencies(ref IList<int> parameterIds)
        {
            // Source address 0 is passed for every parameter, and the list is narrowed to ids the
            // reader reports.
            return _dependencyEvaluator.CheckGroupReadDependencies(0, ref parameterIds);
        }

        /// <summary>
        ///  Initialize its helper dependency definition provider and writer
        /// </summary>
        /// <param name="reader">The ECURead instance</param>
        /// <param name="writer">The ECUWrite instance</param>
        /// <param name="depDefProvider">The ECUDependencyDefinitionProvider instance</param>
        protected override void InitializeHelperComponents(IReader reader, IWriter writer, IDependencyEvaluator depDefProvider)
        {
            // If depDefProvider is not an ICLDependencyDefinitionProvider the cast yields null and
            // the evaluator fails on first use.
            _dependencyEvaluator = new DependencyEvaluator(_connection.ConnectionId, (depDefProvider as ICLDependencyDefinitionProvider));
            _parameterFactory.DependencyEvaluator = _dependencyEvaluator;

            // Made after the evaluator so the reader and writer can rely on it.
            _reader = new ECUDataReader(_connection, reader, _dependencyEvaluator, _parameterFactory);
            _writer = new DataWriter(_connection, writer, _dependencyEvaluator, _parameterFactory, _desiredValueManager);
        }

        public List<int> Get4555ParameterGroup(int parameterId) { return _parameterProperties.Get4555ParameterGroup(parameterId); }

        public Dictionary<int, int> Get4555ParameterGroupAsDictionary(int parameterId) { return _parameterProperties.Get4555ParameterGroupAsDictionary(parameterId); }

        public Dictionary<int, IParameterProperty> FetchConnectableProperties(List<int> parameterIds, int connectionId) { return _parameterProperties.FetchConnectableProperties(parameterIds, connectionId); }

        public IParameterProperty GetParameterProperty(int parameterId) { return _parameterProperties.GetParameterProperty(parameterId); }

        public IDictionary<int, IParameterProperty> Properties { get { return _parameterProperties.Properties; } }
    }
}
