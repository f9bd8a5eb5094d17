using System.Collections.Generic;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.CustomEvaluators;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices;

namespace Torlalor.INSITE.Kernel.EvaluatorServices
{
    /// <summary>
    /// Performs user actions on the non-standard entities of one connection through the custom
    /// evaluators: the first evaluator that handles the entity answers. Each call sets the
    /// evaluators up on the connection's reader, writer and operator, the data service and the
    /// source address.
    /// </summary>
    internal class NonStandardActionPerformer
    {
        private int _connectionId;
        private IConnector _connector;
        private IConfigMetadataProvider _configMetadataProvider;
        private IParameterMetadataProvider _parameterMetadataProvider;
        private IParameterFactory _parameterFactory;
        private List<ICustomEvaluator> _customEvaluators;

        public NonStandardActionPerformer(int connectionId, IConnector connector, IConfigMetadataProvider configMetadataProvider,
            IParameterMetadataProvider parameterMetadataProvider, IParameterFactory parameterFactory)
        {
            _connectionId = connectionId;
            _connector = connector;
            _configMetadataProvider = configMetadataProvider;
            _parameterMetadataProvider = parameterMetadataProvider;
            _parameterFactory = parameterFactory;
            _customEvaluators = new List<ICustomEvaluator> { new ArrayBuilder(), new FieldActionTool(), new CustomerInformation() };
        }

        /// <summary>
        /// The entity as a parameter holding the value the evaluator gave.
        /// </summary>
        /// <exception cref="ECMServicesException">NonStandardEntityNotFound when no evaluator handles the entity.</exception>
        public IParameter PerformAction(IDataService dataService, int sourceAddress, int nonStandardEntityId, NonStandardEntityUserAction userAction, object data)
        {
            foreach (ICustomEvaluator evaluator in _customEvaluators)
            {
                evaluator.Connector = _connector;
                evaluator.Reader = _connector.GetReader(_connectionId);
                evaluator.Writer = _connector.GetWriter(_connectionId);
                evaluator.Operator = _connector.GetOperator(_connectionId);
                evaluator.Initialize(dataService, sourceAddress);
                object value = evaluator.Evaluate(nonStandardEntityId, userAction, data);
                if (value != null)
                {
                    return _parameterFactory.UpdateParameter(_connectionId, sourceAddress, nonStandardEntityId, value);
                }
            }
            throw new ECMServicesException(ECMServicesErrorCodes.NonStandardEntityNotFound);
        }

        /// <summary>
        /// Ids that failed on a datalink timeout are worth one more attempt and go to
        /// failedParametersForUpdateConnector; the other failures go to failedParameters.
        /// </summary>
        public IList<IParameter> Perform(IDataService dataService, int sourceAddress, IList<int> nonStandardEntityIds, NonStandardEntityUserAction userAction,
            out IList<int> failedParameters, out IList<int> failedParametersForUpdateConnector)
        {
            List<IParameter> parameters = new List<IParameter>();
            failedParameters = new List<int>();
            failedParametersForUpdateConnector = new List<int>();
            foreach (int nonStandardEntityId in nonStandardEntityIds)
            {
                try
                {
                    parameters.Add(PerformAction(dataService, sourceAddress, nonStandardEntityId, userAction, null));
                }
                catch (ECMServicesException exception)
                {
                    (exception.ErrorCode == ECMServicesErrorCodes.DatalinkTimeout ? failedParametersForUpdateConnector : failedParameters).Add(nonStandardEntityId);
                }
            }
            return parameters;
        }
    }
}
