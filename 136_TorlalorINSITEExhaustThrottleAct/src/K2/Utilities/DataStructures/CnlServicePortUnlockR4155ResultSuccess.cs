using System.Collections.Generic;

namespace Torlalor.K2.Utilities.DataStructures
{
    /// <summary>
    /// The ECM's answer to the service port unlock (routine 4155): its result (0 unlocked).
    /// </summary>
    public class CnlServicePortUnlockR4155ResultSuccess : OutputItem
    {
        public Dictionary<string, object> ecmResult { get; private set; } = new Dictionary<string, object>();

        public override void Read(IList<object> values)
        {
            ecmResult = Fields(values, "result");
        }
    }
}
