using System;
using System.Globalization;
using Torlalor.INSITE.CCL.UnitOfMeasure;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.DataServices
{
	public abstract class ValueConverter
	{
		private static IEnumerations enumerations;

		private static IUOMGTIS4 uomGTIS4;

		/// <summary>
		/// Public so other code can synchronise on the same instance, and created once in the
		/// static constructor before any member runs.
		/// </summary>
		public static object _lock;

		private static ValueConverter _engine;

		static ValueConverter()
		{
			_lock = new object();
			uomGTIS4 = new UnitOfMeasureGTIS4();
		}

		public static IEnumerations Enumerations
		{
			get
			{
				return enumerations;
			}
			set
			{
				enumerations = value;
			}
		}

		public static IUOMGTIS4 UOMGTIS4
		{
			get
			{
				return uomGTIS4;
			}
		}

		/// <summary>
		/// An enumerated parameter shows the text of its raw value; a numeric one its value in the
		/// current unit, with the definition's decimals. Null for no value.
		/// </summary>
		public static string GetDisplayValue(IParameterDefinition parameterDefinition, object rawValue, int connectionId, int sourceAddress)
		{
			if (rawValue == null)
			{
				return null;
			}

			if (parameterDefinition.EnumerationId > 0)
			{
				int raw;
				// An ECU that answers with the text itself needs no lookup.
				if (!int.TryParse(Convert.ToString(rawValue, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out raw))
				{
					return Convert.ToString(rawValue, CultureInfo.InvariantCulture);
				}
				return Enumerations.GetEnumeration(parameterDefinition.EnumerationId, connectionId).GetDisplayValueForEnum(raw);
			}

			return GetDisplayValue(parameterDefinition.UnitId, parameterDefinition.UnitFamilyId, parameterDefinition.Decimal, rawValue, connectionId, sourceAddress);
		}

		/// <summary>
		/// The value converted from its unit to the current unit of the family, with precision
		/// decimals; a value that is not a number is shown as it is.
		/// </summary>
		public static string GetDisplayValue(int unitID, int unitFamilyID, int precision, object rawValue, int connectionId, int sourceAddress)
		{
			double value;
			if (!double.TryParse(Convert.ToString(rawValue, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				return Convert.ToString(rawValue, CultureInfo.InvariantCulture);
			}

			double converted = Convert.ToDouble(UOMGTIS4.ConvertToCurrentUnit(unitFamilyID, unitID, value), CultureInfo.InvariantCulture);
			return converted.ToString("F" + Math.Max(precision, 0), CultureInfo.InvariantCulture);
		}

		public static string GetRealTimeDisplayValue(IParameterDefinition parameterDefinition, object rawValue, int connectionId, int sourceAddress, int detectType)
		{
			return GetDisplayValue(parameterDefinition, rawValue, connectionId, sourceAddress);
		}

		public static object ConvertToCurrentUnit<T>(IParameterDefinition parameterDefinition, T rawValue)
		{
			return UOMGTIS4.ConvertToCurrentUnit(parameterDefinition.UnitFamilyId, parameterDefinition.UnitId, Convert.ToDouble(rawValue, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// A value in the current unit converted back to the unit of the definition (the unit the
		/// ECU works in).
		/// </summary>
		public static object ConvertToBaseUnit<T>(IParameterDefinition parameterDefinition, T rawValue)
		{
			int currentUnitId = UOMGTIS4.GetCurrentUnitId(parameterDefinition.UnitFamilyId, parameterDefinition.UnitId);
			return UOMGTIS4.Convert(parameterDefinition.UnitFamilyId, currentUnitId, parameterDefinition.UnitId, Convert.ToDouble(rawValue, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The raw value of a display value: an enumeration's text gives its raw value, a number
		/// in the current unit gives the number in the definition's unit, as T.
		/// </summary>
		public static object GetRawValue<T>(IParameterDefinition parameterDefinition, string displayValue, int connectionID, int sourceAddress)
		{
			object rawValue;
			if (parameterDefinition.EnumerationId > 0)
			{
				rawValue = Enumerations.GetEnumeration(parameterDefinition.EnumerationId, connectionID).GetRawValue(displayValue);
			}
			else
			{
				rawValue = ConvertToBaseUnit(parameterDefinition, double.Parse(displayValue, NumberStyles.Float, CultureInfo.InvariantCulture));
			}

			Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			return target == typeof(object) ? rawValue : Convert.ChangeType(rawValue, target, CultureInfo.InvariantCulture);
		}

		public static string ConvertToPrecisedValue(IParameterDefinition parameterDefinition, string value)
		{
			return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture).ToString("F" + Math.Max(parameterDefinition.Decimal, 0), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A value read is converted to the current unit, one to be written back to the
		/// definition's unit.
		/// </summary>
		public static T ConvertToFormattedValue<T>(IParameterDefinition parameterDefinition, T value, ValueConversionfactor conversionFactor)
		{
			object converted = (conversionFactor == ValueConversionfactor.ForRead) ? ConvertToCurrentUnit(parameterDefinition, value) : ConvertToBaseUnit(parameterDefinition, value);
			return (T)Convert.ChangeType(converted, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The unit the parameter is shown in; isConvetableUnitFamily tells whether its family has
		/// units to convert between.
		/// </summary>
		public static int GetCurrentUnitId(IParameterDefinition parameterDefinition, ref bool isConvetableUnitFamily)
		{
			return int.Parse(UOMGTIS4.GetUnitId(parameterDefinition.UnitFamilyId, parameterDefinition.UnitId, ref isConvetableUnitFamily), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A value in the current unit converted to the definition's unit; null stays null.
		/// </summary>
		public static T ConvertToRawValue<T>(IParameterDefinition parameterDefinition, T value)
		{
			if (value == null)
			{
				return value;
			}
			return ConvertToFormattedValue(parameterDefinition, value, ValueConversionfactor.ForWrite);
		}

		public static T ConvertUsage38TokensValue<T>(IParameterDefinition parameterDefinition, T value)
		{
			return ConvertToRawValue(parameterDefinition, value);
		}

		/// <summary>
		/// The raw value as the log file writes it: invariant text, numbers unconverted.
		/// </summary>
		public static string GetECMRealTimeDisplayValueForLogFileGTIS45(object rawValue)
		{
			return Convert.ToString(rawValue, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Seconds of a duration shown as [d.]hh:mm:ss, or of a plain number of seconds.
		/// </summary>
		public static double ConvertDateTimeToSeconds(string displayValue, IParameterDefinition paramDef)
		{
			double seconds;
			if (double.TryParse(displayValue, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			{
				return seconds;
			}
			return TimeSpan.Parse(displayValue, CultureInfo.InvariantCulture).TotalSeconds;
		}
	}
}
