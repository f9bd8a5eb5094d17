using System.Collections.Generic;

namespace Torlalor.K2.Utilities.DataStructures
{
    /// <summary>
    /// The ECM's answer to the test's status request (routine 5856): the test's result and status.
    /// </summary>
    public class CnlAtsGetStatusR5856OutputSuccess : OutputItem
    {
        public Dictionary<string, object> ecmResult { get; private set; } = new Dictionary<string, object>();

        public override void Read(IList<object> values)
        {
            ecmResult = Fields(values, "testResult", "testStatus");
        }
    }
}
