/*
 * Holds a usage's id, its ECU detect type, its name and its parameter ids.
 * MetadataProvider.GetUsageDefinition fills it from the XML name resources and the ICL data files.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// A usage (functional use) of an ECU: its name and its parameter ids.
    /// </summary>
    internal class UsageDefinition : IUsageDefinition
    {
        private int id;

        private int detectType;

        private string name;

        private IParameterGroup parameters;

        public UsageDefinition(int id, int detectType, string name, IEnumerable<int> parameters)
        {
            this.id = id;
            this.detectType = detectType;
            this.name = name;
            // The ids are wrapped in a ParameterGroup that carries the usage id as its group id,
            // whereas ArrayGroup passes 0.
            this.parameters = new ParameterGroup(id, parameters);
        }

        public int Id
        {
            get { return this.id; }
        }

        public int DetectType
        {
            get { return this.detectType; }
        }

        public string Name
        {
            get { return this.name; }
        }

        public IParameterGroup Parameters
        {
            get { return this.parameters; }
        }
    }
}
