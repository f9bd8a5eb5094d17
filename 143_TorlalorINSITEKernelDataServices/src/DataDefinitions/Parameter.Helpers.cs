namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45.DataDefinitions
{
    internal partial class Parameter
    {
        public string Description { get { return Name; } }

        public int LastSourceAddress { get { return _sourceAddress; } }

        /// <summary>A pre-GTIS4.5 parameter holds no GTIS4.5 value (its value is the pre-GTIS4.5 one).</summary>
        Torlalor.INSITE.Kernel.ECMServicesCommonTypes.IParameterValue Torlalor.INSITE.Kernel.ECMServicesAPI.IParameter.ParameterValue { get { return null; } }

        /// <summary>Shows the raw value through the value converter.</summary>
        protected void SetDisplayValue()
        {
            _displayValue = ValueConverter.GetDisplayValue(_parameterDefinition, _rawValue, _connectionId, _sourceAddress);
        }

        /// <summary>The units of the parameter and its limits, as its definition and evaluator give them.</summary>
        private ParameterHelpers Helpers
        {
            get { return new ParameterHelpers(this); }
        }

        /// <summary>
        /// Reads the units from the definition and the limits from the dependency evaluator; each
        /// limit read also keeps the id of the parameter that holds it.
        /// </summary>
        private class ParameterHelpers
        {
            private readonly Parameter _parameter;

            public ParameterHelpers(Parameter parameter)
            {
                _parameter = parameter;
            }

            /// <summary>The unit the value is shown in.</summary>
            public int UnitId
            {
                get
                {
                    bool isConvertableUnitFamily = false;
                    return _parameter.Definition == null ? 0 : ValueConverter.GetCurrentUnitId(_parameter.Definition, ref isConvertableUnitFamily);
                }
            }

            public int UnitFamilyId
            {
                get { return _parameter.Definition == null ? 0 : _parameter.Definition.UnitFamilyId; }
            }

            public string MaxDisplayValue
            {
                get { return _parameter._dependencyEvaluator.GetUpperLimit(_parameter._sourceAddress, _parameter._Id, out _parameter._maxLimitParameterID); }
            }

            public string MinDisplayValue
            {
                get { return _parameter._dependencyEvaluator.GetLowerLimit(_parameter._sourceAddress, _parameter._Id, out _parameter._minLimitParameterID); }
            }

            public string MaxRawValue
            {
                get { return _parameter._dependencyEvaluator.GetUpperLimitRawValue(_parameter._sourceAddress, _parameter._Id, out _parameter._maxLimitParameterID); }
            }

            public string MinRawValue
            {
                get { return _parameter._dependencyEvaluator.GetLowerLimitRawValue(_parameter._sourceAddress, _parameter._Id, out _parameter._minLimitParameterID); }
            }

            public string MaxRawValueForLimit
            {
                get { return MaxRawValue; }
            }

            public string MinRawValueForLimit
            {
                get { return MinRawValue; }
            }

            public string MaxRawValueForTemplate
            {
                get { return MaxRawValue; }
            }

            public string MinRawValueForTemplate
            {
                get { return MinRawValue; }
            }
        }
    }
}
