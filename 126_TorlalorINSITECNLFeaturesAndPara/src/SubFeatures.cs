using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Torlalor.INSITE.CNL.Common.Helper;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Comparators;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    /// <summary>
    /// Class to hold collection of subfeatures under a feature
    /// </summary>   
    public sealed partial class SubFeatures : ISubFeatures
    {
        #region Fields

        /// <summary>
        /// list of Features to hold collection of Subfeatures
        /// </summary>
        private List<SubFeature> m_features = new List<SubFeature>();

        #endregion

        #region ISubFeatures Members

        /// <summary>
        /// Number of subfeatures under a feature
        /// </summary>
        public int Count
        {
            get
            {
                // AssertValid runs on every read of Count, so this property is checked even when
                // it is used inside loops.
                BLib.AssertValid(this);   
                return m_features.Count;
            }
        }

        /// <summary>
        /// Add subfeature into the subfeatures collection list
        /// </summary>
        /// <param name="subFeatureInfo">subfeature information</param>
        /// <returns>ISubFeature object</returns>
        public ISubFeature Add(SubFeatureInfo subFeatureInfo)
        {
            SubFeatureInfo subFeatureInfoObj = subFeatureInfo;
            // The object type picks the sub-feature class; any other type creates a plain
            // SubFeature.
            SubFeature subFeature = (subFeatureInfoObj.ObjectType == SubFeatureObjectType.Enumerable) ? new EnumerableSubFeature()
                : (subFeatureInfoObj.ObjectType == SubFeatureObjectType.FeatureExclusive) ? new FeatureExclusiveSubFeature() : new SubFeature();
            // The element is initialized before it is added, so an initialization that throws
            // leaves the collection unchanged.
            subFeature.Initialize(subFeatureInfoObj);
            m_features.Add(subFeature);
            return subFeature;
        }

        /// <summary>
        /// Indexer to get the subfeature by index
        /// </summary>
        /// <param name="index">index value to access subfeature element</param>
        /// <returns>return subfeature element</returns>
        public ISubFeature this[int index]
        {
            get
            {
                BLib.AssertValid(this);
                // A negative index asserts in debug builds and returns null. An index past the end
                // still throws ArgumentOutOfRangeException from the list.
                if (index >= 0)
                {
                    return m_features[index];
                }
                else
                {
                    Debug.Assert(false, "Subfeature index is out of range");
                    return null;
                }
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Sort the subfeature records in the list
        /// </summary>
        /// <param name="order">Sort order - ascending/descending</param>
        /// <param name="sortByAttribute">Sort by attribute</param>
        public void SortSubFeatureRecords(SortOrder order, SortBy sortByAttribute)
        {
            SortByName(order, sortByAttribute);
        }

        /// <summary>
        /// Returns an enumerator for the SubFeatures.
        /// </summary>
        /// <returns>
        /// An enumerator for the SubFeatures.
        /// </returns>
        public IEnumerator<SubFeature> GetEnumerator()
        {
            // The query enumerates the live list. Adding to the collection during enumeration
            // throws InvalidOperationException.
            var query = from a in m_features select a;
            return query.GetEnumerator();
        }

        /// <summary>
        /// Sorts the subfeatures by name or identifier in the chosen order, and their children by
        /// the same attribute.
        /// </summary>
        private void SortByName(SortOrder order, SortBy sortByAttribute)
        {
            if (sortByAttribute == SortBy.ParameterName)
            {
                SortSubFeatures(SubFeatureSortHelper.CompareFeaturesByName, SortParameter.ByName);
            }
            else
            {
                SortSubFeatures(SubFeatureSortHelper.CompareFeaturesByAKey, SortParameter.ByAKey);
            }
            if (order == SortOrder.Descending)
            {
                m_features.Reverse();
            }
        }

        /// <summary>
        /// Sorts the subfeatures, and each one's subfeatures and parameters, by the comparison.
        /// </summary>
        internal void SortSubFeatures(Comparison<SubFeature> comparison, SortParameter sortParameter)
        {
            m_features.Sort(comparison);
            foreach (SubFeature subFeature in m_features)
            {
                ((SubFeatures)subFeature.SubFeatures).SortSubFeatures(comparison, sortParameter);
                ((Parameters)subFeature.Parameters).SortParameters(sortParameter == SortParameter.ByName
                    ? (Comparison<Parameter>)ParameterSortHelper.CompareFeaturesByName : ParameterSortHelper.CompareFeaturesByAKey, sortParameter);
            }
        }
        #endregion
    }
}
