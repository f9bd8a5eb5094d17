/*
 * Turns the leaf subfeatures under a feature's configured subfeatures into a list of labels when
 * the feature is initialized. It then detaches each of those labels whenever data is updated or
 * refreshed. Initialize must run first. It walks the configuration one level below each parent,
 * drops the "Select from list..." entry, and builds a numbered placeholder name and id from the
 * label count. It stores the labels in the array that UpdateData and RefreshData both pass to
 * ResetSubFeatures.
 */
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Tools;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM;

/// <summary>
/// Represents a custom feature that handles empty child subfeatures and leaves by providing a placeholder.
/// </summary>
public class EmptyBucketFeature : Feature
{
    /// <summary>
    /// Stays null until Initialize produces a label list, and while it is null or empty every reset
    /// does nothing.
    /// </summary>
    private string[] subFeaturesLabelsArray;
    private string emptyBucket;
    private int id;

    /// <summary>
    /// Initializes the feature and creates placeholder for empty subfeature bucket.
    /// </summary>
    /// <param name="featureInfo">Feature metadata encapsulated in <see cref="FeatureInfo"/> object.</param>
    public override void Initialize(FeatureInfo featureInfo)
    {
        if (featureInfo.SubFeatures != null)
        {
            var subFeatureIDs = GetLeafSubFeatures(featureInfo.SubFeatures);
            var labels = GetSubFeatureLabels(subFeatureIDs);
            // A null list means a subfeature already exists at this feature's path plus
            // EmptyBucketSuffix, so nothing is stored and later resets stay no-ops.
            if (labels == null)
                return;

            // The id is derived from the count: three labels give -4, and no labels give -1.
            id = -1 - labels.Count;
            emptyBucket = ((labels.Count != 0) ? $"BrokenSubFeatureList_{labels.Count}" : "BrokenSubFeatureList");
            // Appends "_x" once for each leading label found inside the name and stops at the
            // first label that is not, e.g. "BrokenSubFeatureList_1" with the single label "1"
            // becomes "BrokenSubFeatureList_1_x".
            foreach (var currentBroken in labels)
            {
                if (emptyBucket.IndexOf(currentBroken, StringComparison.Ordinal) == -1) break;
                emptyBucket = $"{emptyBucket}_x";
            }

            subFeaturesLabelsArray = labels.ToArray();
        }
    }

    /// <inheritdoc/>
    public override void UpdateData(bool readFromECM = false) => ResetSubFeatures(force: true);

    /// <inheritdoc/>
    public override void RefreshData(bool readFromECM = true) => ResetSubFeatures(force: true);

    private void ResetSubFeatures(bool force = false)
    {
        if (subFeaturesLabelsArray == null || subFeaturesLabelsArray.Length == 0)
            return;

        // AssignModule(46, -1) runs once per label rather than once per reset, each time right
        // after that label is logged at debug level and before its data source is set to None.
        foreach (var subFeature in subFeaturesLabelsArray)
        {
            LogMessage(MessageType.Debug, subFeature);
            AssignModule(46, -1);
            SetDataSource(subFeature, DataSource.None);
        }
    }

    private List<ISubFeature> GetLeafSubFeatures(ISubFeatures subFeatures)
    {
        if (subFeatures == null)
        {
            return null;
        }

        var result = new List<ISubFeature>();

        foreach (var parent in subFeatures)
        {
            var fromFeatures = ConfigurationHelper.GetSubFeatures(parent.ID, new List<int>());
            var hasSubFeature = fromFeatures != null && fromFeatures.Count > 0;
            // A parent counts only when it has subfeatures and GetLeaves returns null for it, and
            // only its direct children with no subfeatures of their own are kept.
            var notLeaf = ConfigurationHelper.GetLeaves(parent.ID, new List<int>()) == null;

            if (hasSubFeature && notLeaf)
            {
                using var enumerator = fromFeatures.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    var child = enumerator.Current;
                    if (ConfigurationHelper.GetSubFeatures(child.ID, new List<int>()) == null)
                    {
                        result.Add(child);
                    }
                }
            }
        }
        return result;
    }

    private List<string> GetSubFeatureLabels(List<ISubFeature> subFeatures)
    {
        if (subFeatures == null)
            return null;

        var labels = subFeatures.Select(x => x.Name).ToList();

        // Every copy of the list prompt label is removed, and the query is materialized with
        // ToList first so that removing items does not alter the list being enumerated.
        var query = from x in labels
                    where x == "Select from list..."
                    select x;
        foreach (var x in query.ToList())
        {
            _ = labels.Remove(x);
        }

        if (ConfigurationHelper.GetSubFeature(this.GetFullPath() + EmptyBucketSuffix, new List<int>()) != null)
        {
            return null;
        }

        return labels;
    }

    private bool IsBucketFeature() => true;
}
