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
		}

		public static IEnumerations Enumerations
		{
			get
			{
				return null;
			}
			// Assignments are ignored, so Enumerations always reads back as null.
			set
			{
			}
		}

		public static IUOMGTIS4 UOMGTIS4
		{
			get
			{
				return null;
			}
		}

		public static string GetDisplayValue(IParameterDefinition parameterDefinition, object rawValue, int connectionId, int sourceAddress)
		{
			return null;
		}

		public static string GetDisplayValue(int unitID, int unitFamilyID, int precision, object rawValue, int connectionId, int sourceAddress)
		{
			return null;
		}

		public static string GetRealTimeDisplayValue(IParameterDefinition parameterDefinition, object rawValue, int connectionId, int sourceAddress, int detectType)
		{
			return null;
		}

		public static object ConvertToCurrentUnit<T>(IParameterDefinition parameterDefinition, T rawValue)
		{
			return null;
		}

		public static object ConvertToBaseUnit<T>(IParameterDefinition parameterDefinition, T rawValue)
		{
			return null;
		}

		public static object GetRawValue<T>(IParameterDefinition parameterDefinition, string displayValue, int connectionID, int sourceAddress)
		{
			return null;
		}

		public static string ConvertToPrecisedValue(IParameterDefinition parameterDefinition, string value)
		{
			return null;
		}

		/// <summary>
		/// Returns default(T), so numeric types come back as zero and reference types as null,
		/// whatever the conversion factor.
		/// </summary>
		public static T ConvertToFormattedValue<T>(IParameterDefinition parameterDefinition, T value, ValueConversionfactor conversionFactor)
		{
			return default(T);
		}

		/// <summary>
		/// Always returns zero and leaves isConvetableUnitFamily as the caller set it.
		/// </summary>
		public static int GetCurrentUnitId(IParameterDefinition parameterDefinition, ref bool isConvetableUnitFamily)
		{
			return 0;
		}

		/// <summary>
		/// Returns default(T) rather than the passed value.
		/// </summary>
		public static T ConvertToRawValue<T>(IParameterDefinition parameterDefinition, T value)
		{
			return default(T);
		}

		public static T ConvertUsage38TokensValue<T>(IParameterDefinition parameterDefinition, T value)
		{
			return default(T);
		}

		public static string GetECMRealTimeDisplayValueForLogFileGTIS45(object rawValue)
		{
			return null;
		}

		/// <summary>
		/// Returns 0.0 for any input, including null or unparsable text, so zero seconds is
		/// indistinguishable from a failed conversion.
		/// </summary>
		public static double ConvertDateTimeToSeconds(string displayValue, IParameterDefinition paramDef)
		{
			return 0.0;
		}
	}
}
