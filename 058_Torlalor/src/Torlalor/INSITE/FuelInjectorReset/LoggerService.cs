using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.FuelInjectorReset
{
    /// <summary>
    /// The ECM's logger service: reads a parameter by its name in the metadata, and keeps the
    /// operations the logger is allowed to run.
    /// </summary>
    public class LoggerService
    {
        private readonly ECMPropertyPageHelper helper;
        private string validOperations = string.Empty;

        public LoggerService(ECMPropertyPageHelper helper)
        {
            this.helper = helper;
        }

        /// <summary>
        /// Sets the operations the logger may run and returns those set before.
        /// </summary>
        public string ValidOperations(string operations)
        {
            string before = validOperations;
            validOperations = operations;
            return before;
        }

        /// <summary>
        /// The value, in the user's units, that the ECM holds for the parameter of this name.
        /// </summary>
        public string ReadParameterValue(string name)
        {
            int parameterId = helper.ECMServices.MetadataServices.ParameterDefinitions.GetParameterId(name);
            IParameter parameter = helper.Services.ReadParameter(parameterId);
            if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
            {
                throw new ECMServicesException(parameter.LastReadStatus, "Parameter " + name + " could not be read");
            }
            return parameter.DisplayValue;
        }
    }
}
