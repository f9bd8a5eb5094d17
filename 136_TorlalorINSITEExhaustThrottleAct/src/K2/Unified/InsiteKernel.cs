using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.K2.Automation.Common;

namespace Torlalor.K2.Unified
{
    /// <summary>
    /// The K2 kernel over the INSITE kernel's ECU data service: its operations service runs the
    /// ECM's operations through it.
    /// </summary>
    public class InsiteKernel : IInsite
    {
        private readonly IOperationsV2 operations;

        public InsiteKernel(IECUDataService dataService)
        {
            operations = new OperationsService(dataService);
        }

        public T GetService<T>() where T : class
        {
            return operations as T;
        }
    }
}
