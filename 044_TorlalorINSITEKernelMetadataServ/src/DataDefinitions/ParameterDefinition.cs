using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// A parameter (an ICL token) of an ECU: its properties from the ICL data file and its name
    /// from the XML resources.
    /// </summary>
    internal class ParameterDefinition : IParameterDefinition
    {
        private IParameterProperties tokenProperties;

        private string name;

        public ParameterDefinition(IParameterProperties tokenProperties, string name)
        {
            this.tokenProperties = tokenProperties;
            this.name = name;
        }

        public ParameterDefinitionType DefinitionType
        {
            get { return this.tokenProperties.DefinitionType; }
        }

        public int Decimal
        {
            get { return this.tokenProperties.Decimal; }
        }

        public int EnumerationId
        {
            get { return this.tokenProperties.EnumerationId; }
        }

        public int Id
        {
            get { return this.tokenProperties.ParameterId; }
        }

        public string Name
        {
            get { return this.name; }
        }

        public int Precision
        {
            get { return this.tokenProperties.Precision; }
        }

        public int UnitFamilyId
        {
            get { return this.tokenProperties.UnitFamilyId; }
        }

        public int UnitId
        {
            get { return this.tokenProperties.UnitId; }
        }

        public ParameterValueType ValueType
        {
            get { return this.tokenProperties.DataType; }
        }

        /// <summary>The ICL data files convert no units: the current unit is the parameter's own.</summary>
        public int CurrentUnitId
        {
            get { return UnitId; }
        }

        /// <summary>The ICL data files give no display format.</summary>
        public string DisplayFormat
        {
            get { return string.Empty; }
        }

        public bool IsWritable
        {
            get { return this.tokenProperties.IsWritable; }
        }
    }
}
