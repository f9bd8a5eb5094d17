using Torlalor.INSITE.Kernel.CommunicationServices;

namespace Torlalor.INSITE.Kernel.EvaluatorServices.EvaluatorTypes
{
    /// <summary>
    /// Base of the dependency evaluators of one connection: the connection and the reader the
    /// dependency values are read with.
    /// </summary>
    internal abstract class DependencyDefinitionProviderBase
    {
        protected int connectionId;

        public int ConnectionId
        {
            get { return connectionId; }
        }

        public IReader Reader { get; set; }
    }
}
