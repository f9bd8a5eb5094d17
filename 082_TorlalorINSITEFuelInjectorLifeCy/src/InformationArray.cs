using System.Collections.Generic;
using Torlalor.INSITE.Shared.Types;

namespace Torlalor.INSITE.FuelInjectorLifeCycleMonitor
{
    /// <summary>
    /// A module's information as the model read it: one entry a parameter asked for, in order.
    /// </summary>
    internal sealed class InformationArray : IArray
    {
        private readonly List<Entry> entries = new List<Entry>();

        private readonly Dictionary<int, string> labels = new Dictionary<int, string>();

        /// <summary>
        /// Adds a parameter: its command, its value as shown (null when the ECM gave none), its
        /// unit and its label.
        /// </summary>
        public void Add(int param, int command, string value, string unit, string label)
        {
            entries.Add(new Entry { Param = param, Command = command, Value = value, Unit = unit });
            labels[command] = label;
        }

        public int GetCommand(int param)
        {
            return Find(param).Command;
        }

        public string GetValueWODefault(ref int index)
        {
            string value = index >= 0 && index < entries.Count ? entries[index].Value : null;
            index++;
            return value ?? string.Empty;
        }

        public QuantityState GetQuantityState(int param)
        {
            Entry entry = Find(param);
            return new QuantityState(entry.Unit ?? string.Empty, entry.Value != null);
        }

        public string GetQuantityLabel(int command)
        {
            string label;
            return labels.TryGetValue(command, out label) ? label : string.Empty;
        }

        private Entry Find(int param)
        {
            return entries.Find(entry => entry.Param == param) ?? new Entry { Param = param };
        }

        private sealed class Entry
        {
            public int Param;
            public int Command;
            public string Value;
            public string Unit;
        }
    }
}
