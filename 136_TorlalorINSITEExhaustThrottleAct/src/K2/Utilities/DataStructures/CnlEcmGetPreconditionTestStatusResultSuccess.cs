using System.Collections.Generic;

namespace Torlalor.K2.Utilities.DataStructures
{
    /// <summary>
    /// The ECM's answer to the test's precondition check: its result (0 when the test may run, else the test status that keeps it from running).
    /// </summary>
    public class CnlEcmGetPreconditionTestStatusResultSuccess : OutputItem
    {
        public Dictionary<string, object> ecmResult { get; private set; } = new Dictionary<string, object>();

        public override void Read(IList<object> values)
        {
            ecmResult = Fields(values, "result");
        }
    }
}
