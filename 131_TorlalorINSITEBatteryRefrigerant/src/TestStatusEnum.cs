/*
 * Lists the status values the test model reports through CheckTestStatus and its TestStatus
 * property, most conditions as a Proh and Abort pair.
 */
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
    public enum TestStatusEnum
    {

        /// <summary>
        /// Values follow declaration order from 0, so reordering or inserting members renumbers
        /// every later one.
        /// </summary>
        NotRunning,
        Running,
        CompressErrorProh,
        CompressErrorAbort,
        RefrigLopressProh,
        RefrigLopressAbort,
        HighVolChargerConnectedProh,
        HighVolChargerConnectedAbort,
        /// <summary>
        /// Has no Proh partner, so this member is 8 and LowVolSupplyPowerLowProh is 9.
        /// </summary>
        RefrigerantPumpDryAbort,
        LowVolSupplyPowerLowProh,
        LowVolSupplyPowerLowAbort,
        RefrigHipressProh,
        RefrigHipressAbort,
        CoolantTemperatureLowProh,
        CoolantTemperatureLowAbort,
        VehicleSpeedProh,
        VehicleSpeedAbort,
        ContactorOpenProh,
        ContactorOpenAbort,
        PumpErrorProh,
        PumpErrorAbort,
        FanErrorProh,
        FanErrorAbort,
        /// <summary>
        /// Fixed at 255 while FanErrorAbort is 22, so 23 through 254 have no named member.
        /// </summary>
        Unknown = 255
    }
}
