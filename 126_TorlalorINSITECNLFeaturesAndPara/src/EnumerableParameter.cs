using System;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;
using System.Collections.Generic;
using ECMServicesApiLib = ECMSERVICESAPILib;
using Collections = COLLECTIONLib;
namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
	/// <summary>
	/// This class contains Parameter information, i.e., populates tables based on the parameters available for the corresponding feature
	/// </summary>
	public class EnumerableParameter : Parameter, IEnumerableFnPElement
	{

		#region Member Variable
		private Dictionary<string, Double> enumerationValuesAndDescriptions = null;
		#endregion

		#region Public Methods

		/// <summary>
		/// Initializes the parameter and takes its enumeration's display values and their enums.
		/// </summary>
		/// <param name="parameterInfo">Information about the parameter</param>
		public override void Initialize(ParameterInfo parameterInfo)
		{
			base.Initialize(parameterInfo);
			enumerationValuesAndDescriptions = InfoProvider.GetEnumerationInfo(Id.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Returns enumerations info for the parameter
		/// </summary>
		/// <returns>The display values and their enums</returns>
		public Dictionary<string, Double> GetEnumerationInfo()
		{
			// Returns the live dictionary, not a copy, and null if it has never been filled.
			return enumerationValuesAndDescriptions;
		}

		/// <summary>
		/// Returns enum for display value.
		/// </summary>
		/// <param name="value">The display value</param>
		/// <returns>The enum for the display value, or the bad value if there is none</returns>
		public Double GetEnumForDisplayValue(string value)
		{
			if (enumerationValuesAndDescriptions != null)
			{   // Return enum for the value
				// A linear scan is used because the match ignores case under the current culture,
				// which the dictionary's own key lookup does not do.
				foreach (String key in enumerationValuesAndDescriptions.Keys)
				{
					// With several keys differing only in case, the first in enumeration order
					// wins.
					if (key.Equals(value, StringComparison.CurrentCultureIgnoreCase))
					{
						// key is the display value of this enum
						return enumerationValuesAndDescriptions[key];
					}
				}
			} // else no enum with this display value

			// Returned both when no dictionary exists and when nothing matches, so callers must
			// compare against BAD_VALUE.
			return GlobalForSP.BAD_VALUE;
		}
		#endregion

	} // End of EnumerableParameter class
} // End of Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
