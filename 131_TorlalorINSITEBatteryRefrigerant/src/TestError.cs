using Torlalor.Common;
using Torlalor.DataAccessObjects;
using Torlalor.Diagnostics.Services;
// Fault: no part declares Torlalor.Formatting, and declaring it would hide the Formatting enum that 055 and 150 name: left out.
using Torlalor.Library;
using Torlalor.Utilities;
using Torlalor.Windows;
using Service.Diagnostics.Core;
using Service.Core;
using Service.Core.Utility;
using Torlalor.StandardService.OperationPages;
using System.Windows.Forms;
using Torlalor;
using Torlalor.ThirdParty.Media;
using Torlalor.ThirdParty.Media.Content;
using Torlalor.ThirdParty.Media.Actions;

namespace Torlalor.INSITE.BatteryRefrigerantCompressorOverrideTest
{
    /// <summary>
    /// Every value is explicit, so reordering members changes nothing. No member is 0, so
    /// default(TestError) matches no named member.
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// fail to read parameter data 
        /// </summary>
        FailedToReadParameterData = 48000,
        
        /// <summary>
        /// fail to read test status data
        /// </summary>
        FailedToReadTestStatusEnum = 48001,

        /// <summary>
        /// failed to stop test
        /// </summary>
        StopOperationFailed = 15047
    }
}
