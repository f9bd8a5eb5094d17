using System;
using System.Linq;
using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.CNL.AutoConfigure
{
    /// <summary>
    /// Interface class to test device adapter.
    /// </summary>
    
 
    [Guid("DD4F4CC8-0822-46B3-BB57-0B8DE992ABCF"), ComVisible(true)]
    public class ValidateAdapter : IValidateAdapter
    {
        private readonly IECMServices m_kernel;

        /// <summary>
        /// Validates adapters through the kernel's connections.
        /// </summary>
        public ValidateAdapter(IECMServices kernel)
        {
            m_kernel = kernel;
        }

        /// <summary>
        /// Validates the configuration of a device adapter: the kernel detects the systems on the
        /// adapter's datalink, and the adapter is valid when an ECU answers there. The kernel's
        /// physical connections talk J1939 only, so an adapter set to another protocol reaches none.
        /// </summary>
        /// <returns title="Validation success">True if the validation is successful</returns>
        
        public bool ValidateAdapterConfiguration(DLAInformation dlaIndormation)
        {
            if (dlaIndormation.Protocol != Protocol.J1939.ToString())
            {
                return false;
            }

            PhysicalConnectionConfiguration configuration = new PhysicalConnectionConfiguration
            {
                DLAType = DLAType.RP1210,
                RP1201IniFileName = dlaIndormation.INIFileName,
                RP1210DeviceId = dlaIndormation.DeviceId,
                ProtocolString = dlaIndormation.Protocol,
                Protocol = ConnectionProtocol.J1939
            };
            try
            {
                return m_kernel.Connections.Detect(configuration).Any(system => system.TorlalorECUs.Count + system.OtherDevices.Count > 0);
            }
            catch (ECMServicesException)
            {
                // No ECU answered on the datalink.
                return false;
            }
        }
    }
}
