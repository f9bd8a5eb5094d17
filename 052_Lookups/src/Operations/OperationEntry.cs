/*
 * Pairs an operation id with the IParameterValueGroup passed at construction. Both setters are
 * private, so neither value can be changed from outside.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Operations
{
    internal class OperationEntry
    {
        private IParameterValueGroup parameterGroup;

        public int OperationId { get; private set; }

        public IParameterValueGroup GetParameterGroup()
        {
            return parameterGroup;
        }

        private void SetParameterGroup(IParameterValueGroup value)
        {
            parameterGroup = value;
        }

        public OperationEntry(int operationId, IParameterValueGroup response)
        {
            OperationId = operationId;
            // The constructor's response argument becomes the parameter group.
            SetParameterGroup(response);
        }
    }


}
