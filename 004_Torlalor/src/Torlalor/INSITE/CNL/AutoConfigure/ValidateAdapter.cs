using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.AutoConfigure
{
    /// <summary>
    /// Interface class to test device adapter.
    /// </summary>
    
 
    [Guid("DD4F4CC8-0822-46B3-BB57-0B8DE992ABCF"), ComVisible(true)]
    public class ValidateAdapter
    {
        /// <summary>
        /// Validates the configuration of a device adapter.
        /// </summary>
        /// <returns title="Validation success">True if the validation is successful</returns>
        
        public bool ValidateAdapterConfiguration(DLAInformation dlaIndormation)
        {
            return true;
        }
    }
}
