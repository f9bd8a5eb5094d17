/*
 * Sub-feature whose values come from a map of display strings to numeric codes. GetEnumerationInfo
 * hands out that dictionary itself, not a copy, so a caller's edits change this instance.
 */
using Torlalor.INSITE.CCL.UnitOfMeasure;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    public class EnumerableSubFeature : SubFeature, IEnumerableFnPElement
    {
        #region properties

        private Dictionary<string, double> _eNumerationDictionary;

        #endregion

        #region public functions

        public Dictionary<string, double> GetEnumerationInfo() =>
            _eNumerationDictionary;

        /// <summary>
        /// Keys are trimmed and compared ignoring case. No match yields 0, and two matching keys,
        /// such as "On" and " on", throw.
        /// </summary>
        public double GetEnumForDisplayValue(string value) =>
            _eNumerationDictionary.Where(x => x.Key != null && string.Equals(x.Key.Trim(), value.Trim(), StringComparison.CurrentCultureIgnoreCase))
                                .Select(x => x.Value)
                                .SingleOrDefault();

        #endregion
    }
}
