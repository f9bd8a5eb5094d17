using System.Collections.Generic;

namespace Torlalor.INSITE.FuelInjectorLifeReset
{
    /// <summary>
    /// How a parameter is shown and entered: its display name and unit as the metadata gives them,
    /// the whole values it may take, and the texts of its values when it is an enumeration (else
    /// none).
    /// </summary>
    public class ParameterDisplayInfo
    {
        public ParameterDisplayInfo(int id, string displayName, string displayUnit, int minimum, int maximum, IList<string> choices)
        {
            Id = id;
            DisplayName = displayName;
            DisplayUnit = displayUnit;
            Minimum = minimum;
            Maximum = maximum;
            Choices = choices;
        }

        public int Id { get; private set; }

        public string DisplayName { get; private set; }

        public string DisplayUnit { get; private set; }

        public int Minimum { get; private set; }

        public int Maximum { get; private set; }

        public IList<string> Choices { get; private set; }
    }
}
