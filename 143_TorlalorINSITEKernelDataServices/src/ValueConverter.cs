/*
 * Static helpers turn parameter values between display, base and raw forms. GetDisplayValue shows
 * a raw value with the precision of its definition, GetRawValue reads a display value back into
 * the raw type; ConvertToRawValue and ConvertUsage38TokensValue convert units through the
 * UnitSystem routines, which exist in no part, and are left out of the build.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Globalization;
using UOMDATAOMLib;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
  public abstract class ValueConverter
  {
    /// <summary>
    /// The properties keep the enumerations and the UOM helper here; the converter instance is
    /// not used.
    /// </summary>
    private static IEnumerations _enumerations;
    public static IUOMHelper _uomHelper;
    private static ValueConverter _converter;

    public static IEnumerations Enumerations
    {
        get { return _enumerations; }
        set { _enumerations = value; }
    }

    public static IUOMHelper UOMHelper {
        get { return _uomHelper; }
    }

    /// <summary>
    /// The raw value as text with the precision of its definition; without a definition the
    /// text of the raw value.
    /// </summary>
    public static string GetDisplayValue(
      IParameterDefinition parameterDefinition,
      object rawValue,
      int connectionId,
      int sourceAddress) => rawValue == null ? string.Empty : ConvertToPrecisedValue(parameterDefinition, Convert.ToString(rawValue, CultureInfo.InvariantCulture));

        public static string GetRealTimeDisplayValue(
      IParameterDefinition parameterDefinition,
      object rawValue,
      int connectionId,
      int sourceAddress,
      int detectType) => (string)null;

        public static object ConvertToCurrentUnit<T>(
      IParameterDefinition parameterDefinition,
      T rawValue)
    {
      return (object) null;
    }

    public static object ConvertToBaseUnit<T>(
      IParameterDefinition parameterDefinition,
      T rawValue)
    {
      return (object) null;
    }

    /// <summary>
    /// The display value read as T; as object, read as the value type of its definition (an int
    /// for Integer, a decimal for Decimal), else the text itself.
    /// </summary>
    public static object GetRawValue<T>(
      IParameterDefinition parameterDefinition,
      string displayValue,
      int connectionID,
      int sourceAddress)
    {
      Type type = typeof(T);
      if (type == typeof(object) && parameterDefinition != null)
        type = parameterDefinition.ValueType == ParameterValueType.Integer ? typeof(int) : parameterDefinition.ValueType == ParameterValueType.Decimal ? typeof(decimal) : typeof(string);
      return type == typeof(object) ? displayValue : Convert.ChangeType(displayValue, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Returns 0.0 for any display string, and the two private helpers below likewise return 0.0.
    /// </summary>
    public static double ConvertDateTimeToSeconds(
      string displayValue,
      IParameterDefinition paramDef)
    {
      return 0.0;
    }

    private static double GetSecondsFromDuration(object value)
    {
      return 0.0;
    }

    private static double GetSecondsFromTime(object value)
    {
      return 0.0;
    }

    /// <summary>
    /// A number rounded to the precision (decimal places) of the definition; any other text, or
    /// a value without a definition, unchanged.
    /// </summary>
    public static string ConvertToPrecisedValue(
      IParameterDefinition parameterDefinition,
      string value)
    {
      decimal number;
      if (parameterDefinition == null || !decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        return value;
      return Math.Round(number, parameterDefinition.Precision, MidpointRounding.AwayFromZero).ToString("F" + parameterDefinition.Precision, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Returns value unchanged, and conversionFactor is never read.
    /// </summary>
    public static T ConvertToFormattedValue<T>(
      IParameterDefinition parameterDefinition,
      T value,
      ValueConversionfactor conversionFactor)
    {
      return value;
    }


        #region 10.0.67 code

        /// <summary>
        /// The unit the parameter is shown in, as its definition gives it; isConvetableUnitFamily
        /// tells whether its family shows values in another unit than the one they are kept in.
        /// </summary>
        public static int GetCurrentUnitId(IParameterDefinition parameterDefinition, ref bool isConvetableUnitFamily)
        {
            isConvetableUnitFamily = IsConvertableUnitFamily(parameterDefinition);
            return parameterDefinition.CurrentUnitId;
        }

        /// <summary>
        /// True for a definition of a unit family whose values are shown in another unit than the
        /// one they are kept in.
        /// </summary>
        private static bool IsConvertableUnitFamily(object parameterDefinition)
        {
            IParameterDefinition definition = parameterDefinition as IParameterDefinition;
            return definition != null && definition.UnitFamilyId != 0 && definition.CurrentUnitId != definition.UnitId;
        }

        private static string GetDisplayValue(int unitId, ref bool isVolatageUnitNotKnown)
        {
            return null;
        }

#if PREGTIS45_LEFT_OUT // the unit system (UnitSystem, UnitsId, UnitConversion, UnitConverter, the definition's SourceUnit and PressureType) exists in no part
        /// <summary>
        /// Converts a display-unit value toward the stored form. Gage and gage-vacuum pressures use
        /// a pair of UnitConversion values and the other types use one UnitConverter. Conversion
        /// failures are caught and logged rather than thrown.
        /// </summary>
        public static T ConvertToRawValue<T>(IParameterDefinition parameterDefinition, T value)
        {

            // Both checks apply to every unit family, not only pressure. A null value, or a unit
            // system where IsPressureUnitConverted is false, comes back untouched, and
            // parameterDefinition is not dereferenced on that path.
            if (value == null || !UnitSystem.IsPressureUnitConverted())
                return value;

            UnitsId sourceUnit = parameterDefinition.SourceUnit;
            UnitFamily family = UnitSystem.GetFamilyById((int)sourceUnit.Family);

            if (parameterDefinition.PressureType == UnitPressureType.GageVacuum || parameterDefinition.PressureType == UnitPressureType.Gage)
            {
                // The first conversion is built from display unit to base unit and the second with
                // the order reversed. ConvertToSingle77 receives both, together with the gage
                // flag.
                UnitConversion converterToConvert = UnitSystem.Converter77(family.Id, parameterDefinition.SourceUnit.DisplayUnitId,
                                                                           parameterDefinition.SourceUnit.BaseUnitId);
                UnitConversion converterToRestore = UnitSystem.Converter77(family.Id, parameterDefinition.SourceUnit.BaseUnitId,
                                                                           parameterDefinition.SourceUnit.DisplayUnitId);

                try
                {
                    double doubleValue;
                    // The flag is false for GageVacuum and true for Gage. For example, a Gage
                    // parameter with value 30 reaches ConvertToSingle77 as (30, true,
                    // display→base, base→display).
                    if (parameterDefinition.PressureType == UnitPressureType.GageVacuum)
                        doubleValue = UnitSystem.ConvertToSingle77(value, false, converterToConvert, converterToRestore);
                    else doubleValue
                            = UnitSystem.ConvertToSingle77(value, true, converterToConvert, converterToRestore);

                    // ConvertToSingleResult83 receives the original value as well as the converted
                    // double, and its result is cast to T. A type mismatch there throws
                    // InvalidCastException, which the catch below handles.
                    return (T)(object)UnitSystem.ConvertToSingleResult83(doubleValue, value);
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged. The caller gets default(T), for
                    // example 0 for double or null for a reference type, and cannot tell this
                    // apart from a genuine zero result.
                    MessageLog.Instance.Write(MessageType.Error, ex.Message);

                    return default(T);
                }
            }
            else
            {
                // Absolute and any other non-gage pressure types, and every non-pressure family,
                // use a single converter built in display-to-base order.
                UnitConverter unitConverter = UnitSystem.Converter76(family, parameterDefinition.SourceUnit.DisplayUnitId,
                                                                     parameterDefinition.SourceUnit.BaseUnitId);
                try
                {
                    return (T)UnitSystem.ConvertToSingleResult84(value, unitConverter);
                }
                catch (Exception ex)
                {
                    MessageLog.Instance.Write(MessageType.Error, ex.Message);

                    return default(T);
                }
            }
        }

#endif

        private static string GetUnitText(object parameterDefinition)
        {
            return null;
        }

#if PREGTIS45_LEFT_OUT // the unit system (UnitSystem, UnitFamilyIds, UnitConversion, SingleResult) exists in no part
        /// <summary>
        /// Unlike ConvertToRawValue, this method does not check IsPressureUnitConverted and has no
        /// try/catch, so conversion or cast exceptions propagate to the caller.
        /// </summary>
        public static T ConvertUsage38TokensValue<T>(IParameterDefinition parameterDefinition, T value)
        {

            if (value == null)
            {
                return value;
            }

            UnitsId sourceUnit = parameterDefinition.SourceUnit;
            UnitFamily assertionFamily = UnitSystem.GetFamilyById((int)sourceUnit.Family);
            // Case order does not affect matching in C#, so voltage is handled by its own case
            // even though it appears after default.
            switch (sourceUnit.Family)
            {
                case UnitFamilyIds.UNIT_FAMILY_PRESSURE:
                case UnitFamilyIds.UNIT_FAMILY_PRESSURE36:
                case UnitFamilyIds.UNIT_FAMILY_SPEED:
                    {
                        // Both pressure family IDs and speed use the display→base and base→display
                        // pair, always with flag false, so no gage distinction is made here.
                        UnitConversion familyConfig = UnitSystem.Converter77(assertionFamily.Id, parameterDefinition.SourceUnit.DisplayUnitId, parameterDefinition.SourceUnit.BaseUnitId);
                        UnitConversion familyConfig2 = UnitSystem.Converter77(assertionFamily.Id, parameterDefinition.SourceUnit.BaseUnitId, parameterDefinition.SourceUnit.DisplayUnitId);
                        return (T)UnitSystem.ConvertToSingleResult84(UnitSystem.ConvertToSingle77(value, false, familyConfig, familyConfig2), value);
                    }
                default:
                    {
                        UnitConverter value3 = UnitSystem.Converter76(assertionFamily, parameterDefinition.SourceUnit.DisplayUnitId, parameterDefinition.SourceUnit.BaseUnitId);
                        return (T)UnitSystem.ConvertToSingleResult84(value, value3);
                    }
                case UnitFamilyIds.UNIT_FAMILY_VOLTAGE:
                    {
                        // Both configurations start as default structs and are filled by
                        // SetConfiguration78 from the same family ID. They are passed by ref so
                        // the filled values are kept.
                        UnitConversion familyConfig3 = default(UnitConversion);
                        UnitConversion familyConfig4 = default(UnitConversion);
                        UnitSystem.SetConfiguration78(assertionFamily.Id, ref familyConfig3);
                        UnitSystem.SetConfiguration78(assertionFamily.Id, ref familyConfig4);

                        double doubleValue = UnitSystem.ConvertToSingle77(value, false, familyConfig3, familyConfig4);

                        SingleResult sResult = UnitSystem.ConvertToSingleResult83(doubleValue, value);
                        // Casting through object boxes the SingleResult first. The cast succeeds
                        // only when T is SingleResult or a type it converts to by unboxing or
                        // reference, and otherwise throws InvalidCastException.
                        return (T)(object)sResult;
                    }
            }
        }

#endif
        #endregion
  }
}
