#nullable disable

using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using UOMDATAOMLib;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    /// Base abstract class for ValueConverter
    public abstract class ValueConverter
    {
        #region Private Fields

        /// <summary>
        /// Never read, since the Enumerations property neither returns nor stores it.
        /// </summary>
        private static IEnumerations enumerations = null;
        /// <summary>
        /// Public and settable from outside, yet the UOMHelper property ignores it and returns
        /// null.
        /// </summary>
        public static UOMDATAOMLib.IUOMHelper _uomHelper;
        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets the Enumerations.
        /// </summary>
        public static IEnumerations Enumerations
        {
            // Always null; the setter discards assignments, so configuring enumerations here has
            // no effect.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Gets the UOMHelper.
        /// </summary>
        public static IUOMHelper UOMHelper
        {
            // Always null even when _uomHelper has been assigned.
            get { return null; }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Gets the display value from Parameter Definition and Raw Value.
        /// </summary>
        /// <param name="parameterDefinition">The parameterDefinition.</param>
        /// <param name="rawValue">The rawValue.</param>
        /// <param name="connectionId">The connectionId.</param>
        /// <param name="sourceAddress">The sourceAddress.</param>
        /// <returns>The Display Value.</returns>
        public static string GetDisplayValue(IParameterDefinition parameterDefinition, object rawValue, int connectionId, int sourceAddress)
        {
			// Returns null for every input, so callers that format or concatenate the result must
			// allow null.
			return null;
        }

        /// <summary>
        /// Gets the Real Time Display Value from Parameter Definition and Raw Value.
        /// </summary>
        /// <param name="parameterDefinition">The parameterDefinition.</param>
        /// <param name="rawValue">The rawValue.</param>
        /// <param name="connectionId">The connectionId.</param>
        /// <param name="sourceAddress">The sourceAddress.</param>
        /// <returns>The Display Value.</returns>
        public static string GetRealTimeDisplayValue(IParameterDefinition parameterDefinition, object rawValue, int connectionId, int sourceAddress, int detectType)
        {
            // detectType and the other arguments are ignored; the result is always null.
            return null;
        }

        /// <summary>
        /// Converts the raw value to current unit.
        /// </summary>
        /// <typeparam name="T">The type</typeparam>
        /// <param name="parameterDefinition">The parameterDefinition.</param>
        /// <param name="rawValue">The rawValue.</param>
        /// <returns>The converted value.</returns>
        public static object ConvertToCurrentUnit<T>(IParameterDefinition parameterDefinition, T rawValue)
        {
            // Returns null instead of a converted value, including for value-type T.
            return null;
        }

        /// <summary>
        /// Converts the raw value to BaseUnit.
        /// </summary>
        /// <typeparam name="T">The type</typeparam>
        /// <param name="parameterDefinition">The parameterDefinition.</param>
        /// <param name="rawValue">The rawValue.</param>
        /// <returns>The converted value.</returns>
        public static object ConvertToBaseUnit<T>(IParameterDefinition parameterDefinition, T rawValue)
        {
            // Returns null for every input in the same way as ConvertToCurrentUnit.
            return null;
        }

        /// <summary>
        /// Gets the raw value.
        /// </summary>
        /// <typeparam name="T">The type</typeparam>
        /// <param name="parameterDefinition">The parameterDefinition.</param>
        /// <param name="displayValue">The displayValue.</param>
        /// <returns>The raw value.</returns>
        public static object GetRawValue<T>(IParameterDefinition parameterDefinition, string displayValue, int connectionID, int sourceAddress)
        {
            // displayValue is never parsed, so every call yields null.
            return null;
        }

        /// <summary>
        /// Converts the DateTime value to Seconds
        /// </summary>
        /// <param name="displayValue">The displayValue</param>
        /// <param name="paramDef">The parameterDefinition</param>
        public static double ConvertDateTimeToSeconds(string displayValue, IParameterDefinition paramDef)
        {
            // Returns 0 seconds for any input, including null or malformed strings, without
            // throwing.
            return 0;
        }

        /// <summary>
        /// Converts the value to its precised form.
        /// </summary>
        /// <param name="parameterDefinition">The parameterDefinition.</param>
        /// <param name="value">The value.</param>
        /// <returns>The converted value.</returns>
        public static string ConvertToPrecisedValue(IParameterDefinition parameterDefinition, string value)
        {
            // Returns null, not the input string, so callers lose the original value.
            return null;
        }

        /// <summary>
        /// Converts the value to formatted value.
        /// </summary>
        /// <typeparam name="T">The type</typeparam>
        /// <param name="parameterDefinition">The parameterDefinition.</param>
        /// <param name="value">The value.</param>
        /// <param name="conversionFactor">The conversionFactor.</param>
        /// <returns>The converted value.</returns>
        public static T ConvertToFormattedValue<T>(IParameterDefinition parameterDefinition, T value, ValueConversionfactor conversionFactor)
        {
            // Returns default(T), not the passed value; for numeric T that is 0.
            return default(T);
        }

        /// <summary>
        /// Gets the current unit Id.
        /// </summary>
        /// <param name="parameterDefinition">The parameterDefinition.</param>
        /// <param name="isConvetableUnitFamily">The isConvetableUnitFamily.</param>
        /// <returns>The Unit Id.</returns>
        public static int GetCurrentUnitId(IParameterDefinition parameterDefinition, ref bool isConvetableUnitFamily)
        {
            // Returns 0 and leaves isConvetableUnitFamily as the caller set it.
            return default(int);
        }

        /// <summary>
        /// Converts the raw value to BaseUnit.
        /// </summary>
        /// <typeparam name="T">The type</typeparam>
        /// <param name="parameterDefinition">The parameterDefinition.</param>
        /// <param name="value">The raw value.</param>
        /// <returns>The converted value.</returns>
        public static T ConvertToRawValue<T>(IParameterDefinition parameterDefinition, T value)
        {
            // Returns default(T), so a numeric value such as 12.5 comes back as 0.
            return default(T);
        }

        /// <summary>
        /// Converts the Usage38 value.
        /// </summary>
        /// <typeparam name="T">The type</typeparam>
        /// <param name="parameterDefinition">The parameterDefinition.</param>
        /// <param name="value">The rawValue.</param>
        /// <returns>New converted value.</returns>
        public static T ConvertUsage38TokensValue<T>(IParameterDefinition parameterDefinition, T value)
        {
            // Returns default(T) whatever value is given.
            return default(T);
        }
        #endregion // Static Methods
    }
}
