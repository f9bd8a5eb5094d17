using System;
using System.Globalization;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// ConfigParameter Definition class is used to encapsulate a configuration parameter 
    /// </summary>
    internal class ConfigParameterDefinition : IParameterDefinition
    {
        #region Internal Objects
        private IConfigParameterInformation _configParamInfo;
        private string _name;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ConfigParameterDefinition class.
        /// </summary>
        /// <param name="configParameterInfo">Configuration Information object to build this parameter definition with.</param>
        /// <param name="name">Name of the parameter.</param>
        public ConfigParameterDefinition(IConfigParameterInformation configParameterInfo, string name)
        {
            // The constructor does not check configParameterInfo for null. If it is null, every
            // property except Name and DefinitionType throws NullReferenceException.
            _configParamInfo = configParameterInfo;
            _name = name;
        }
		#endregion

        #region PublicProperties
		/// <summary>
        /// Returns the number of decimals for the Parameter Value.
        /// </summary>
        public int Decimal
        {
            // This property and the ones below read through to the information object on every
            // call, so any change there shows up here.
            get { return _configParamInfo.Decimal; }
        }

        /// <summary>
        /// Returns the Enumeration Replace Id for the parameter value.
        /// </summary>
        public int EnumerationId
        {
            get { return _configParamInfo.ReplaceId; }
        }

        /// <summary>
        /// Returns the Parameter Id.
        /// </summary>
        public int Id
        {
            get { return _configParamInfo.Id; }
        }

        /// <summary>
        /// Returns the name of the parameter
        /// </summary>
        public string Name
        {
            get { return _name; }
        }
        
        /// <summary>
        /// Returns the Precision for the Parameter Value.
        /// </summary>
        public int Precision
        {
            get 
            { 
                return _configParamInfo.Precision; 
            }
        }

        /// <summary>
        /// Returns the Unit Family Id.
        /// </summary>
        public int UnitFamilyId
        {
            get { return _configParamInfo.UnitFamilyId; }
        }

        /// <summary>
        /// Returns the Unit Id for the unit family and target system.
        /// </summary>
        public int UnitId
        {
            get { return _configParamInfo.UnitId; }
        }

        /// <summary>
        /// Returns the current Unit Id of the parameter.
        /// </summary>
        public int CurrentUnitId
        {
            get { return _configParamInfo.CurrentUnitId; }
        }

        /// <summary>
        /// Returns the Value Type
        /// </summary>
        public ParameterValueType ValueType
        {
            get { return _configParamInfo.ValueType; }
        }

        /// <summary>
        /// Returns the Definition Type.
        /// </summary>
        public ParameterDefinitionType DefinitionType
        {
            // This is always PCFG, whatever the information object holds.
            get { return ParameterDefinitionType.PCFG; }
        }

        /// <summary>
        /// Returns the Display Format.
        /// </summary>
        public string DisplayFormat
        {
            // The doubled braces are escapes, so they produce literal braces around the precision.
            // For example, Precision 2 gives "{0:f2}", and formatting 3.14159 with it gives "3.14"
            // in the current culture.
            get { return String.Format(CultureInfo.CurrentCulture, "{{0:f{0}}}", Convert.ToString(Precision, CultureInfo.CurrentCulture)); }
        }
        #endregion
    }
}
