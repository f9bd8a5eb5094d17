using System;
using System.Collections.Generic;

namespace Torlalor.K2.Utilities.DataStructures
{
    /// <summary>
    /// The ECM's answer to a protocol mode request: its result (0 set).
    /// </summary>
    public class source : OutputItem
    {
        public uint result { get; private set; }

        public override void Read(IList<object> values)
        {
            result = Convert.ToUInt32(values[0]);
        }
    }
}
