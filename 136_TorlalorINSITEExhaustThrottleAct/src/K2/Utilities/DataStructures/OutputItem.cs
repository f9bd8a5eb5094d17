using System.Collections.Generic;

namespace Torlalor.K2.Utilities.DataStructures
{
    /// <summary>
    /// An item an operation's success gives: it reads the operation's output values in the order
    /// the ECM gives them.
    /// </summary>
    public abstract class OutputItem
    {
        public abstract void Read(IList<object> values);

        /// <summary>
        /// The ECM's result fields: each name takes the value at its place (a missing value none).
        /// </summary>
        protected static Dictionary<string, object> Fields(IList<object> values, params string[] names)
        {
            var fields = new Dictionary<string, object>();
            for (int i = 0; i < names.Length && i < values.Count; i++)
            {
                fields[names[i]] = values[i];
            }
            return fields;
        }
    }
}
