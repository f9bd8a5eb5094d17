using System;
using System.Globalization;
using System.Threading;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.FuelInjectorReset
{
    /// <summary>
    /// The ECM a feature works on, as the shell hands it to the feature: its name and source
    /// address, the shell, the logger service, and the running of requests on it through the
    /// kernel's ECU data service of the feature's helper.
    /// </summary>
    public class ECMObject
    {
        private readonly ECMPropertyPageHelper helper;
        private readonly LoggerService loggerService;

        public ECMObject(ECMPropertyPageHelper helper)
        {
            this.helper = helper;
            Shell = new InSiteLoaderShell(helper);
            loggerService = new LoggerService(helper);
            IConnection connection = helper.ECMServices.Connections.Get(helper.ConnectionId);
            IECU ecu = connection == null || connection.Systems.Count == 0 ? null : connection.Systems[0].GetECU(helper.ModuleId);
            if (ecu != null)
            {
                Name = ecu.Name;
                SourceAddressId = ecu.SourceAddress.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The ECM's name; requests are made for it by name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The ECM's source address on the datalink, as text; null when the ECM is not on the
        /// helper's connection.
        /// </summary>
        public string SourceAddressId { get; }

        public IInSiteLoaderShell2 Shell { get; }

        public LoggerService GetLoggerService()
        {
            return loggerService;
        }

        /// <summary>
        /// Binds a request made for this ECM to the ECM's data service, waiting at most timeout ms
        /// for the service while the connection is not open; null for a request of another ECM or
        /// when the ECM has no data service.
        /// </summary>
        public IServiceResult GetECMData(IServiceResult request, int timeout)
        {
            ServiceResult result = request as ServiceResult;
            if (result == null || result.EcmName != Name)
            {
                return null;
            }
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            IDataService service;
            while ((service = helper.Services) == null && DateTime.Now < end)
            {
                Thread.Sleep(100);
            }
            result.Service = service;
            return service == null ? null : result;
        }

        /// <summary>
        /// Runs a request's instructions on the ECM in order, up to the first that fails: null and
        /// that instruction's error code (an ECMServicesErrorCodes value) when one fails, else the
        /// request with the results and NoError.
        /// </summary>
        public IServiceResult WriteECMData(IServiceResult request, out int returnCode)
        {
            ServiceResult result = request as ServiceResult;
            if (result == null || result.Service == null)
            {
                returnCode = (int)ECMServicesErrorCodes.ConnectionNotActive;
                return null;
            }
            returnCode = (int)ECMServicesErrorCodes.NoError;
            foreach (ServiceResult.Instruction instruction in result.Instructions)
            {
                try
                {
                    instruction.Result = Run(result, instruction);
                    instruction.Status = (int)ECMServicesErrorCodes.NoError;
                }
                catch (ECMServicesException ex)
                {
                    instruction.Status = (int)ex.ErrorCode;
                }
                catch (Exception)
                {
                    instruction.Status = (int)ECMServicesErrorCodes.UnknownError;
                }
                if (instruction.Status != (int)ECMServicesErrorCodes.NoError)
                {
                    returnCode = instruction.Status;
                    break;
                }
            }
            result.ErrorCode = returnCode;
            return returnCode == (int)ECMServicesErrorCodes.NoError ? result : null;
        }

        /// <summary>
        /// One instruction: SELECT takes the ECM at the request's source address (another address
        /// is refused), READ and TAGINFORMATION give the parameter's value in the user's units,
        /// WRITE writes the value in the user's units (the data result being the value written).
        /// RELEASE has nothing to give back: the data service keeps no selection.
        /// </summary>
        private string Run(ServiceResult request, ServiceResult.Instruction instruction)
        {
            switch (instruction.Kind)
            {
                case EnumInstructionSet.SELECT:
                    if (instruction.Target != SourceAddressId)
                    {
                        throw new ECMServicesException(ECMServicesErrorCodes.ModuleRejected);
                    }
                    return null;
                case EnumInstructionSet.READ:
                case EnumInstructionSet.TAGINFORMATION:
                    IParameter parameter = request.Service.ReadParameter(int.Parse(instruction.Target, CultureInfo.InvariantCulture));
                    if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
                    {
                        throw new ECMServicesException(parameter.LastReadStatus);
                    }
                    return parameter.DisplayValue;
                case EnumInstructionSet.WRITE:
                    request.Service.WriteParameter(int.Parse(instruction.Target, CultureInfo.InvariantCulture), (object)instruction.Value, false, true);
                    return request.InstructionResultType == RequestedInstructionResultType.RESULTTYPEDATA ? instruction.Value.ToString(CultureInfo.InvariantCulture) : null;
                default:
                    return null;
            }
        }
    }
}
