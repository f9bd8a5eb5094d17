using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// Parameter definitions, keyed first by ECU type and then by parameter id, filled from the
    /// provider on first request.
    /// </summary>
    internal class ParameterDefinitions : IParameterDefinitions
    {
        private MetadataProvider provider;

        private Dictionary<int, Dictionary<int, IParameterDefinition>> definitions;

        public ParameterDefinitions(MetadataProvider provider)
        {
            this.provider = provider;
            this.definitions = new Dictionary<int, Dictionary<int, IParameterDefinition>>();
        }

        /// <summary>
        /// A parameter the ECU's ICL data file does not hold throws an ECMServicesException
        /// (InvalidToken).
        /// </summary>
        public IParameterDefinition GetParameterDefinition(int ecuType, int parameterId)
        {
            Dictionary<int, IParameterDefinition> ecuDefinitions;
            if (!this.definitions.TryGetValue(ecuType, out ecuDefinitions))
            {
                ecuDefinitions = new Dictionary<int, IParameterDefinition>();
                this.definitions[ecuType] = ecuDefinitions;
            }

            IParameterDefinition definition;
            if (!ecuDefinitions.TryGetValue(parameterId, out definition))
            {
                definition = this.provider.GetParameterDefinition(ecuType, parameterId);
                ecuDefinitions[parameterId] = definition;
            }

            return definition;
        }
    }
}
