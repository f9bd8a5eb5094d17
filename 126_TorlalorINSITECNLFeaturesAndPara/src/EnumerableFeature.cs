/*
 * Lazily caches a feature's display-string-to-number enumeration map and converts display strings
 * to their numeric values.
 */
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;
using System.Collections.Generic;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM;

/// <summary>
/// Represents an enumerable feature.
/// </summary>
/// <inheritdoc cref="IEnumerableFnPElement"/>
public class EnumerableFeature : Feature, IEnumerableFnPElement
{
    private Dictionary<string, double> enumAndDisplayValues;

    /// <inheritdoc/>
    public Dictionary<string, double> GetEnumerationInfo()
    {
        // Fetched from InfoProvider on first use, keyed by EnableId formatted with invariant
        // culture, and returned from the field on later calls.
        if (enumAndDisplayValues == null)
        {
            enumAndDisplayValues = this.InfoProvider.GetEnumerationInfo(this.EnableId.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        return enumAndDisplayValues;
    }

    /// <inheritdoc/>
    public double GetEnumForDisplayValue(string value)
    {
        // Fills the cache before the lookup, and a display value missing from the map yields
        // double.MaxValue instead of an exception.
        _ = this.GetEnumerationInfo();

        return enumAndDisplayValues.TryGetValue(value, out var result)
            ? result
            : double.MaxValue;
    }
}
