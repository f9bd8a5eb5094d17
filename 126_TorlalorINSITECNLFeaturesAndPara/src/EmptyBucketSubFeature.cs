/*
 * Keeps the visibility of a family's "empty bucket" slots in step with their display values.
 * UpdateData takes the sub-features from FamilyList that share this instance's Family and runs
 * ExecuteChildFnPs on them. It then calls RefreshData and raises the family-changed event for the
 * EnumerableSubFeature members. RefreshData and DisableEmptyBucket each rebuild the same split:
 * members whose DisplayValue is "Logic Controlled" form the empty-bucket group, and the rest are
 * siblings. When ValidateAllSiblingBucketIsEmpty returns true for the siblings, both methods stop
 * without changing anything; otherwise they update child visibility flags through
 * UpdateChildProperties.
 */
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.SystemGlobal;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    /// <summary>
    /// Represent the empty bucket subfeature
    /// </summary>
    public class EmptyBucketSubFeature : SubFeature
    {
        #region fields

        private string[] _bucketSiblings;
        private string _emptyBucketValue;

        #endregion

        #region public functions

        /// <summary>
        /// Copies the name and family from the info. Family must be set before UpdateData or
        /// RefreshData, because every family filter compares against it. An exception is logged and
        /// swallowed, which leaves the instance partly set.
        /// </summary>
        public override void Initialize(SubFeatureInfo subFeatureInfo)
        {
            try
            {
                Name = subFeatureInfo.SubFeatureName;
                Family = subFeatureInfo.Family;
            }
            catch (Exception ex)
            {
                SystemCommon.LogMsg(LogCategory.INFO, $"Exception in Initialize :{ex.Message}", MessageType.Error, ex);
            }
        }

        public override void UpdateData(bool readFromECM = false)
        {
            try
            {
                var enumerableSubFeatures = FamilyList?.Where(x => x.Family == Family)
                                  .Select(x => x as EnumerableSubFeature)
                                  .Where(x => !(x is null))
                                  .ToList();

                // ToList never yields null, so this only returns early when FamilyList itself is
                // null; an empty family still carries on.
                if (enumerableSubFeatures is null)
                {
                    return;
                }

                var dependantFeatures = FamilyList?.Where(x => x.Family == Family).ToList();
                // The order is child functions, then RefreshData, then the family-changed event
                // with the EnumerableSubFeature members and true, so listeners are notified after
                // the refresh has run.
                ExecuteChildFnPs(dependantFeatures);
                RefreshData();

                FamilyList.RaiseEventToFamilyChanged(enumerableSubFeatures, true);
            }
            catch (Exception ex)
            {
                SystemCommon.LogMsg(LogCategory.INFO, $"Exception in UpdateData :{ex.Message}", MessageType.Error, ex);
            }
        }
        #endregion

        #region private functions

        public override void RefreshData(bool readFromECM = true)
        {
            try
            {
                var dependantFeatures = FamilyList?.Where(x => x.Family == Family).ToList();

                var disabledEmptyBuckets = GetNotUsedEmptyBuckets(dependantFeatures);

                // Matching is by Name, so every family member that shares a name with a "Logic
                // Controlled" slot lands in emptyBucket. Example: slot A "Logic Controlled" and
                // slot B "Manual" give disabledEmptyBuckets [A], emptyBucket [A] and siblings [B].
                var emptyBucket = dependantFeatures.Where(x => disabledEmptyBuckets.Contains(x.Name)).ToList();

                var siblingEmptyBuckets = dependantFeatures.Except(emptyBucket);

                if (ValidateAllSiblingBucketIsEmpty(siblingEmptyBuckets))
                {
                    return;
                }

                if (disabledEmptyBuckets.Count > 0)
                {
                    // Only the first logic-controlled member in family order is updated here. It
                    // gets its Disabled property selection plus IsVisible, and null is passed as
                    // the child filter.
                    ISubFeature subFeature = emptyBucket[0];

                    var properties = subFeature.GetSelectiveProperties(PropertySelectionCategory.Disabled);
                    properties |= SubFeaturesPropertySelection.IsVisible;
                    subFeature.UpdateChildProperties(null, properties);
                }

                // DisableEmptyBucket recomputes the lists itself, so it works from the state left
                // by the update above.
                DisableEmptyBucket();
            }
            catch (Exception ex)
            {
                SystemCommon.LogMsg(LogCategory.INFO, $"Exception in RefreshData :{ex.Message}", MessageType.Error, ex);
            }
        }

        private void DisableEmptyBucket(bool readFromECM = false)
        {
            try
            {
                var dependantFeatures = FamilyList?.Where(x => x.Family == Family).ToList();

                var disabledEmptyBuckets = GetNotUsedEmptyBuckets(dependantFeatures);

                var emptyBucket = dependantFeatures.Where(x => disabledEmptyBuckets.Contains(x.Name)).ToList();

                var siblingEmptyBuckets = dependantFeatures.Except(emptyBucket);

                //Check All Empty Bucket
                if (ValidateAllSiblingBucketIsEmpty(siblingEmptyBuckets))
                {
                    return;
                }

                // Null entries are skipped. For each empty-bucket slot, IsVisible is applied first
                // to children not marked DISPLAY_INVISIBLE and then to those that are.
                foreach (var fnps in emptyBucket)
                {
                    if (fnps is null)
                    {
                        continue;
                    }

                    fnps.UpdateChildProperties(x => x.AvailabilityStatus != enumDisplayStatus.DISPLAY_INVISIBLE, SubFeaturesPropertySelection.IsVisible);
                    fnps.UpdateChildProperties(x => x.AvailabilityStatus == enumDisplayStatus.DISPLAY_INVISIBLE, SubFeaturesPropertySelection.IsVisible);
                }
            }
            catch (Exception ex)
            {
                SystemCommon.LogMsg(LogCategory.INFO, $"Exception in DisableEmptyBucket :{ex.Message}", MessageType.Error, ex);
            }
        }

        private List<ISubFeature> GetSiblingFunctionalPs(ISubFeatures o)
        {
            try
            {
                // Any exception from the filter is logged and turned into null, so callers must
                // handle a null list.
                return SystemCommon.FilterFS(o);
            }
            catch (Exception ex)
            {
                SystemCommon.LogMsg(LogCategory.INFO, $"Exception in GetSiblingFunctionalPs :{ex.Message}", MessageType.Error, ex);
                return null;
            }
        }

        private List<string> GetBucketSiblingList()
        {
            try
            {
                // Collects the keys from DICTtoFSBHSY whose value equals this Family, or returns
                // null on failure.
                var siblings = (from t in SystemCommon.DICTtoFSBHSY()
                                where t.Value == Family
                                select t.Key).ToList();

                return siblings;
            }
            catch (Exception ex)
            {
                SystemCommon.LogMsg(LogCategory.INFO, $"Exception in GetBucketSiblingList :{ex.Message}", MessageType.Error, ex);
                return null;
            }
        }

        /// <summary>
        /// Gets list of buckets not to be visible
        /// </summary>
        /// <param name="subFeatures">List of all sub features in the family</param>
        /// <returns>List of buckets</returns>
        private List<string> GetNotUsedEmptyBuckets(List<ISubFeature> subFeatures)
        {
            // Returns null if the input list is null or a lookup throws. The calling method then
            // throws on Contains inside its own try and logs there.
            try
            {
                // Only EnumerableSubFeature slots are considered; a slot of any other type is
                // skipped.
                return subFeatures.Where(x => x.Family == Family
                              && x is EnumerableSubFeature enumerable
                              && string.Equals(enumerable.DisplayValue, "Logic Controlled", StringComparison.CurrentCultureIgnoreCase))
                        .Select(x => x.Name)
                        .ToList<string>();
            }
            catch (Exception ex)
            {
                SystemCommon.LogMsg(LogCategory.INFO, $"Exception in GetNotUsedEmptyBuckets :{ex.Message}", MessageType.Error, ex);
                return null;
            }
        }

        private bool ValidateChildExists()
        {
            try
            {
                var sibling = GetSiblingFunctionalPs(FamilyList);

                // True when any item's trimmed DisplayValue is empty. An item that is not an
                // EnumerableSubFeature, a null DisplayValue or a null sibling list throws here,
                // and the catch turns that into false.
                bool isValidated = sibling.Any(x => string.Equals(((EnumerableSubFeature)x).DisplayValue.Trim(), string.Empty, StringComparison.CurrentCultureIgnoreCase));

                return isValidated;
            }
            catch (Exception ex)
            {
                SystemCommon.LogMsg(LogCategory.INFO, $"Exception in ValidateChildExists :{ex.Message}", MessageType.Error, ex);
                return false;
            }
        }
        #endregion
    }
}
