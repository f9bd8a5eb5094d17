/*
 * Profile bundles a name, its own StringLookup, a list of SamplingConfig and a GroupRegistry that
 * stays null until SetSettings is called. AddEntry and UpdateEntry build up text per id in the
 * lookup's operation-argument and name maps. The first call for an id stores the string, and later
 * calls append to it.
 */
using Lookups;
using Monitoring;
using System.Collections.Generic;
using Configuration;

namespace Profiles
{
    internal class Profile
    {
        private StringLookup lookup;
        private GroupRegistry settings;

        public string Name { get; private set; }
        /// <summary>
        /// Public field, so direct access and GetConfigs/SetConfigs work on the same list.
        /// </summary>
        public List<SamplingConfig> Configs;

        public StringLookup GetLookup()
        {
            return lookup;
        }

        private void SetLookup(StringLookup value)
        {
            lookup = value;
        }

        public GroupRegistry GetSettings()
        {
            return settings;
        }

        public void SetSettings(GroupRegistry value)
        {
            settings = value;
        }

        public List<SamplingConfig> GetConfigs()
        {
            return Configs;
        }

        public void SetConfigs(List<SamplingConfig> value)
        {
            Configs = value;
        }

        public Profile(string name)
        {
            Name = name;
            SetLookup(new StringLookup());
            Configs = new List<SamplingConfig>();
        }

        public void AddEntry(int operationId, string operationArguments)
        {
            // Example: AddEntry(5, "a") then AddEntry(5, "b") leaves "ab" under key 5. No
            // separator is inserted, and appending null leaves the text unchanged.
            if (!GetLookup().GetOperationArguments().ContainsKey(operationId))
                GetLookup().GetOperationArguments()[operationId] = operationArguments;
            else
                GetLookup().GetOperationArguments()[operationId] += operationArguments;
        }

        public void UpdateEntry(int monitoringId, string monitoringArguments)
        {
            // Same accumulate-or-insert rule, applied to the name map keyed by monitoringId.
            if (!GetLookup().GetNameMap().ContainsKey(monitoringId))
                GetLookup().GetNameMap()[monitoringId] = monitoringArguments;
            else
                GetLookup().GetNameMap()[monitoringId] += monitoringArguments;
        }
    }
}
