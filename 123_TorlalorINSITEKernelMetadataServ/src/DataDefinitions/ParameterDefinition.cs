/*
 * Wraps a parameter's token properties and name behind IParameterDefinition, passing most values
 * straight through and deriving two of them: ValueType and CurrentUnitId. ValueType picks a
 * category by checking the definition type first, then the unit family, then the enumeration, and
 * falls back to string. CurrentUnitId runs DetermineCurrentUnit on every read, mapping that
 * category to a unit id. For numeric parameters it asks a unit-of-measure service, held in a
 * static field that is filled on first use and shared by every instance, which unit to show.
 */
using System.Diagnostics;
using TIS.ParserMetadata;
using uom = Torlalor.INSITE.CCL.UnitOfMeasure;
using System;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    internal class ParameterDefinition : IParameterDefinition
    {
        #region Fields

        private IParameterProperties _tokenProperties;
        private string _parameterName;
        /// <summary>
        /// Written through the ref argument whenever CurrentUnitId is read; it becomes true the
        /// first time a numeric parameter's unit is determined and nothing in this class sets it
        /// back to false.
        /// </summary>
        private bool _isDisplayFormatSupported;
        private static uom.IUOMGTIS4 _uomGTIS4;

        #endregion Fields

        #region Constructor

        public ParameterDefinition(IParameterProperties tokenProperties, string name)
        {
            this._tokenProperties = tokenProperties;
            this._parameterName = name;
        }

        #endregion Constructor

        #region Interface Properties
        public ParameterDefinitionType DefinitionType
        {
            get { return _tokenProperties.DefinitionType; }
        }
        
        public int Decimal
        {
            get { return _tokenProperties.Decimal; }
        }

        public int EnumerationId
        {
            get { return _tokenProperties.EnumerationId; }
        }

        public int Id
        {
            get { return _tokenProperties.ParameterId; }
        }

        public string Name
        {
            get { return _parameterName; }
        }

        public int Precision
        {
            get { return _tokenProperties.Precision; }
        }

        public int UnitFamilyId
        {
            get { return _tokenProperties.UnitFamilyId; }
        }

        public int UnitId
        {
            get { return _tokenProperties.UnitId; }
        }

        public int CurrentUnitId
        {
            // Recomputed on every read, so a change in the configured unit system shows up on the
            // next call.
            get { return DetermineCurrentUnit(ref _isDisplayFormatSupported); }
        }

        public ParameterValueType ValueType
        {
            get
            {
                // The order matters: an Applications or TripInterval definition is reported as
                // Application even when its unit family or enumeration would count as numeric.
                if(DefinitionType == ParameterDefinitionType.Applications || DefinitionType == ParameterDefinitionType.TripInterval)
                {
                    return ParameterValueType.Application;
                }
                else if(UnitFamily.IsNumeric(UnitFamilyId))
                {
                    return ParameterValueType.Numeric;
                } 
                else if(EnumeratedState.IsNumeric(EnumerationId))
                {
                    return ParameterValueType.NumericState;
                }
                else
                {
                    return ParameterValueType.String;
                }
            }
        }

        public string DisplayFormat
        {
            get { return _tokenProperties.DisplayFormat; }
        }
        #endregion Interface Properties
        #region Public Properties

        public static uom.IUOMGTIS4 UOMGTIS4
        {
            get 
            {
                // The service is taken from the application context on first use and kept for all
                // instances; while the context returns null, the lookup repeats on each read.
                if (_uomGTIS4 == null)
                {
                    _uomGTIS4 = MetadataProvider.AppContext.UOMFactoryGTIS4;
                }
                return _uomGTIS4;
            }
        }
        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Maps the value category to a unit id: Application and anything unmatched give the
        /// not-defined unit, NumericState gives the enumeration-set unit, and String gives the
        /// string unit. Numeric asks the unit-of-measure service for the display unit of the stored
        /// family and unit.
        /// </summary>
        private int DetermineCurrentUnit(ref bool isDisplayFormatSupported)
        {
            ParameterValueType valueType = ValueType;
            int currentUnitId = 0;

            if (valueType == ParameterValueType.Application)
            {
                currentUnitId = TISProperties.UnitNotDefinedId;
            }
            else if (valueType == ParameterValueType.Numeric)
            {
                // These copies are used only in the trace message below.
                int scaledPrecision = this.Precision;
                int scaledDecimal = this.Decimal;
                int targetUnitId = 0;

                // Unit conversion is skipped entirely when the configured unit system is the SI
                // code.
                if (PackageConfiguration.Units != MetadataProvider.TT5service.SICodes)
                {
                    // A result of 0 means the service assigned no unit, which sends control to the
                    // fallback below.
                    targetUnitId = UOMGTIS4.GetCurrentUnitId(UnitFamilyId, UnitId);
                }

                isDisplayFormatSupported = true;

                // Example: with a non-SI unit system and a lookup result of 0, or with the SI
                // system configured, the stored UnitId is returned and an error is traced, so the
                // trace also appears on every numeric read under SI.
                if(PackageConfiguration.Units != MetadataProvider.TT5service.SICodes && targetUnitId != 0)
                {
                    currentUnitId = targetUnitId;
                } 
                else {
                    currentUnitId = UnitId;
                    Trace.TraceError("UOM failed to assign unit. DataDefinition:{0}, Precision:{1}, Decimal:{2}, SourceUnitId:{3}",
                        GetType().FullName, scaledPrecision, scaledDecimal, UnitId);
                }
            }
            else if (valueType == ParameterValueType.NumericState)
            {
                currentUnitId = TISProperties.EnumerationSetUnitId;
            }
            else if (valueType == ParameterValueType.String)
            {
                currentUnitId = TISProperties.StringUnitId;
            }
            else // ParameterValueType.Undefined
            {
                currentUnitId = TISProperties.UnitNotDefinedId;
            }

            return currentUnitId;
        }

        #endregion Private Methods
    }
}
