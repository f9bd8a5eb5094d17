using System.Collections.Generic;

namespace Torlalor.K2.Utilities.DataStructures
{
    /// <summary>
    /// The ECM's answer to the test's start (routine 5855): the test's result and status.
    /// </summary>
    public class CnlAtsStartR5855OutputSuccess : OutputItem
    {
        public Dictionary<string, object> ecmResult { get; private set; } = new Dictionary<string, object>();

        public override void Read(IList<object> values)
        {
            ecmResult = Fields(values, "testResult", "testStatus");
        }
    }
}
