using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.DataServices
{
    /// <summary>
    /// Runs an operation in place of the ECU (a custom executor registered with the data
    /// services); returns the operation's result code and its output parameters.
    /// </summary>
    public delegate int ExecuteOperationDelegate(int operationId, IParameterValueGroup inputArgs, out IGroup outputArgs);
}
