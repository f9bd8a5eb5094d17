using System.Collections.Generic;

namespace Torlalor.K2.Utilities.DataStructures
{
    /// <summary>
    /// The ECM's exhaust throttle speed feedback: the sensor's feedback signal.
    /// </summary>
    public class CnlExhaustThrottleSpeedFeedback : OutputItem
    {
        public Dictionary<string, object> ecmResult { get; private set; } = new Dictionary<string, object>();

        public override void Read(IList<object> values)
        {
            ecmResult = Fields(values, "sensorFeedbackSignalExhaustThrottleSpeed");
        }
    }
}
