using System;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Comparators
{
    /// <summary>
    /// What the children of a sorted element are sorted by.
    /// </summary>
    public enum SortParameter
    {
        ByName,
        ByAKey
    }

    /// <summary>Orders features by name (ordinal, ignoring case) or by their id (the key).</summary>
    public static class FeatureSortHelper
    {
        public static int CompareFeaturesByName(Feature x, Feature y)
        {
            return string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
        }

        public static int CompareFeaturesByAKey(Feature x, Feature y)
        {
            return x.Id.CompareTo(y.Id);
        }
    }

    /// <summary>Orders sub-features by name or id.</summary>
    public static class SubFeatureSortHelper
    {
        public static int CompareFeaturesByName(SubFeature x, SubFeature y)
        {
            return string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
        }

        public static int CompareFeaturesByAKey(SubFeature x, SubFeature y)
        {
            return x.Id.CompareTo(y.Id);
        }
    }

    /// <summary>Orders parameters by name or id.</summary>
    public static class ParameterSortHelper
    {
        public static int CompareFeaturesByName(Parameter x, Parameter y)
        {
            return string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
        }

        public static int CompareFeaturesByAKey(Parameter x, Parameter y)
        {
            return x.Id.CompareTo(y.Id);
        }
    }
}
