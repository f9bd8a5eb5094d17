/*
 * Evaluates non-standard entities for one connection by passing single and batch requests to a
 * NonStandardActionPerformer. The constructor builds that performer from the same connection id,
 * connector, metadata providers and factory. The batch Evaluate makes one extra pass over the ids
 * that the performer reports in its second failure list. It then merges the results and failures
 * of both passes. ReadArray and ReadArrays are read wrappers over the two Evaluate overloads, and
 * ReadArrays also picks one protocol for the combined value set.
 */
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using System.Collections;

namespace Torlalor.INSITE.Kernel.EvaluatorServices
{
    class NonStandardEntityEvaluator : INonStandardEntityEvaluator
    {
        private int _connectionId;
        private IConnector _connector;
        private NonStandardActionPerformer _nonStandardActionPerformer;
        private IParameterMetadataProvider _parameterMetadataProvider;
        private IConfigMetadataProvider _configMetadataProvider;
        private IParameterFactory _parameterFactory;

        public NonStandardEntityEvaluator(int connectionId, IConnector connector, IConfigMetadataProvider configMetadataProvider, 
            IParameterMetadataProvider parameterMetadataProvider, IParameterFactory parameterFactory)
        {
            _connectionId = connectionId;
            _connector = connector;
            _parameterMetadataProvider = parameterMetadataProvider;
            _parameterFactory = parameterFactory;
            _configMetadataProvider = configMetadataProvider;
            _nonStandardActionPerformer = new NonStandardActionPerformer(_connectionId, _connector, _configMetadataProvider, _parameterMetadataProvider, parameterFactory);
        }

        public IParameter Evaluate(IDataService dataService, int sourceAddress, int nonStandardEntityId, NonStandardEntityUserAction userAction, object data = null)
        {
            return _nonStandardActionPerformer.PerformAction(dataService, sourceAddress, nonStandardEntityId, userAction, data);
        }

        public IList<IParameter> Evaluate(IDataService dataService, int sourceAddress, IList<int> nonStandardEntityIds, NonStandardEntityUserAction userAction, out IList<int> failedParameters)
        {
            IList<int> failedParametersForUpdateConnector = null;
            // The second out list names the ids that are worth another attempt, apart from the
            // ordinary failures that go back to the caller.
            var results = _nonStandardActionPerformer.Perform(dataService, sourceAddress, nonStandardEntityIds, userAction, out failedParameters, out failedParametersForUpdateConnector);
            if (failedParametersForUpdateConnector != null && failedParametersForUpdateConnector.Count > 0)
            {
                // Attempt to retry the read failed parameters for Absi Device.               
                IList<int> retryFailedParameters;
                // The retry runs only once. This call overwrites
                // failedParametersForUpdateConnector, and the list is not checked again. Ids that
                // fail a second time come back through retryFailedParameters.
                var absiResults = _nonStandardActionPerformer.Perform(dataService, sourceAddress, failedParametersForUpdateConnector, userAction, out retryFailedParameters, out failedParametersForUpdateConnector);
                // A null list counts as empty. For example, first-pass failures {3} and null retry
                // failures merge to the new list {3}.
                failedParameters = (failedParameters ?? Enumerable.Empty<int>()).Concat(retryFailedParameters ?? Enumerable.Empty<int>()).ToList();
                // The retry results go after the first-pass results, so the output keeps the first
                // pass in front.
                results = results.Concat(absiResults).ToList();
            }
            return results;
        }

        public IParameterValue ReadArray(IDataService dataService, int sourceAddress, int arrayId, string customArrayReader)
        {
            IParameter parameter = Evaluate(dataService, sourceAddress, arrayId, NonStandardEntityUserAction.Read);
            return parameter.ParameterValue;
        }

        public IParameterValues ReadArrays(IDataService dataService, int sourceAddress, IList<int> arrayIds, string customArrayReader)
        {
            // A null or empty id list returns null, not an empty value set, and the performer is
            // never called.
            if (arrayIds == null || arrayIds.Count == 0) return null;

            // The failed ids are thrown away. The out argument replaces this empty list anyway.
            IList<int> dummy = new List<int>();
            IList<IParameter> parameters = Evaluate(dataService, sourceAddress, arrayIds, NonStandardEntityUserAction.Read, out dummy);

            // One returned value with protocol Data2 or ExtendedPID is enough to make the whole
            // set DoD, and otherwise it is J1939. For example, values in J1939 and ExtendedPID
            // give DoD. The check uses plain equality, not a flag test.
            bool hasExtended = parameters.FirstOrDefault(x => x.ParameterValue.Protocol == Protocol.Data2 || x.ParameterValue.Protocol == Protocol.ExtendedPID) != null;
            var protocol = (hasExtended) ? Protocol.DoD : Protocol.J1939;

            return _parameterFactory.GenerateParameterValues(protocol, parameters);
        }
    }
}
