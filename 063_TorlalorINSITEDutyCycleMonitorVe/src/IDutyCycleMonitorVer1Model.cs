using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.DutyCycleMonitorVer1
{
    /// <summary>
    /// The duty cycle monitor's model as its page uses it: the map's axes and data plate (Core2
    /// and Core1 ECMs), the active region of a map, the map (DM02) reset, and the feature's
    /// status. Only the members the model holds.
    /// </summary>
    public interface IDutyCycleMonitorVer1Model
    {
        /// <summary>
        /// Raised when a read or the reset fails.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        int GetDetectType();

        List<string> Read_DCM_Axis(string parameterId);

        List<string> Read_DCM_DataPlate_Axis(string parameterId, string totaltimeParameter);

        List<string> Read_DCM_Axis_Core1(string parameterId);

        List<string> Read_DCM_DataPlate_Core1(string parameterId, string totalTimeParameter);

        long GetActiveRegion(int map);

        void setKernel(string registryPath, object kernel, string bstrConnetionId, Int32 ModuleID);

        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        bool IsImageConnection();

        void ResetMapData(out Int32 responseCode, Int32 _MapTypeSelectedIndex, out ResetMapErrorType error);

        Int32 GetFeatureStatus();
    }
}
