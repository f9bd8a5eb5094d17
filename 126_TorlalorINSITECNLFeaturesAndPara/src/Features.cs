/*
 * Keeps features in a list that grows only through Add, which builds each feature from its info
 * record with the factory and initializes it before storing it. SortFeatureRecords orders the list
 * and, level by level, each feature's subfeatures and their parameters, then walks the features of
 * every loaded module to reorder their impacted parameter names. RefreshAllFeatures asks each
 * stored feature to re-read its data. The indexer and enumerator return features in the current
 * list order, so a sort changes what later callers see.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Comparators;
using System.Linq;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    public sealed class Features : IFeatures
    {
        // to store all the Feature Objects
        private List<Feature> _features;

        /// <summary>
        /// Initializes the collection of Features.
        /// </summary>
        public Features()
        {
            _features = new List<Feature>();
        }

        #region IFeatures Members

        /// <summary>
        /// Gets the feature at the specified index. 
        /// </summary>
        public IFeature this[int index]
        {
            // An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from the
            // underlying list.
            get { return _features[index] as IFeature; }
        }

        /// <summary>
        /// Gets the total number of features in this list.
        /// </summary>
        public int Count
        {
            get { return _features.Count; }
        }

        /// <summary>
        /// Create the Features.
        /// </summary>
        /// <param name="featureInfo"></param>
        /// <returns></returns>
        public IFeature Add(FeatureInfo featureInfo)
        {
            // The concrete class is picked from featureInfo.ObjectType. The feature is initialized
            // before it is stored, so if Initialize throws, the list is left unchanged.
            Feature feature = FeatureFactory.CreateInstance(featureInfo.ObjectType);
            feature.Initialize(featureInfo);
            _features.Add(feature);
            return feature;
        }

        /// <summary>
        /// Sorted Features records By AKey or FeatureName
        /// </summary>
        ///  <param name="sortOrder"></param>
        ///  <param name="sortByAttrib"></param>
        public void SortFeatureRecords(SortOrder sortOrder, SortBy sortByAttrib)
        {
            // Only an ascending request reorders this collection. For any other order, the method
            // goes straight to the impacted parameter pass below.
            if (_features != null)
            {
                // sort features
                if (sortOrder == SortOrder.Ascending)
                {
                    // sort by feature name
                    if (sortByAttrib == SortBy.ParameterName)
                    {
                        // List.Sort is not stable, so features that compare equal may change
                        // places between sorts.
                        _features.Sort(FeatureSortHelper.CompareFeaturesByName);
                    }
                    else
                    {
                        _features.Sort(FeatureSortHelper.CompareFeaturesByAKey);
                    }


                    // sort Subeatures
                    foreach (Feature feature in _features)
                    {
                        // Each level is sorted by the same attribute: name when ParameterName is
                        // chosen, and the AKey comparer otherwise.
                        if (feature.SubFeatures != null)
                        {
                            if (sortByAttrib == SortBy.ParameterName)
                            {
                                (feature.SubFeatures as SubFeatures).SortSubFeatures(SubFeatureSortHelper.CompareFeaturesByName, SortParameter.ByName);
                            }
                            else
                            {
                                (feature.SubFeatures as SubFeatures).SortSubFeatures(SubFeatureSortHelper.CompareFeaturesByAKey, SortParameter.ByAKey);
                            }
                            
                            // sort Parameters
                            foreach (SubFeature subfeature in (feature.SubFeatures as SubFeatures))
                            {
                                if (subfeature.Parameters != null)
                                {
                                    if (sortByAttrib == SortBy.ParameterName)
                                    {
                                        (subfeature.Parameters as Parameters).SortParameters(ParameterSortHelper.CompareFeaturesByName, SortParameter.ByName);
                                    }
                                    else
                                    {
                                        (subfeature.Parameters as Parameters).SortParameters(ParameterSortHelper.CompareFeaturesByAKey, SortParameter.ByAKey);
                                    }
                                }
                            }

                        }
                    }
                }
            }

            //ITD update
            //to sort Impacted Parameters
            IFeature feture;
            // This pass covers every loaded module, not only this collection. An impacted
            // parameter list is re-sorted only for sorting by name, and always alphabetically,
            // whatever the sort order.
            foreach (Module module in Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.CNLLibrary.Instance.GetLoadedModules())
            {
                for (int k = 0; k < module.Features.Count; k++)
                {
                    feture = module.Features[k];
                    // Features without impacted parameters are skipped, which also keeps the
                    // ImpactedParameters[0] lookups below from running on an empty list.
                    if (feture.ImpactedParameters == null || feture.ImpactedParameters.Count == 0)
                        continue;

                    // res is the sort flag of the first subfeature setting whose KEY equals the
                    // first impacted parameter name, or null when none matches; only whether it is
                    // null is used. res1 does the same lookup over the feature settings.
                    var res = (from fnpSetting in Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.CNLLibrary.Instance._subFeatureList
                               where fnpSetting.SettingsXmlEntry.GetAttribute("KEY").Value == feture.ImpactedParameters[0]
                               select (fnpSetting.SettingsXmlEntry.GetAttribute("SORTBYFEATURENAME").Value)).FirstOrDefault();

                    var res1 = (from fnpSetting in Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.CNLLibrary.Instance._featureList
                                where fnpSetting.SettingsXmlEntry.GetAttribute("KEY").Value == feture.ImpactedParameters[0]
                                select (fnpSetting.SettingsXmlEntry.GetAttribute("SORTBYFEATURENAME").Value)).FirstOrDefault();



                    if (res != null)
                    {
                        if (sortByAttrib == SortBy.ParameterName)
                        {
                            // orderby uses the default string comparer, which compares by the
                            // current culture. The sorted names replace the field as a new
                            // read-only list, so a collection taken earlier from
                            // ImpactedParameters keeps its old order.
                            IOrderedEnumerable<string> sortedPara = from para in feture.ImpactedParameters
                                                                    orderby para
                                                                    select para;
                            (feture as Feature)._impactedParameters = sortedPara.ToList().AsReadOnly();
                        }
                    }
                    else
                    {
                        // With no matching subfeature setting, the list is sorted only when no
                        // feature setting matches either. For example, a first impacted name that
                        // matches only a feature setting leaves the list in its loaded order.
                        if (res1 == null && sortByAttrib == SortBy.ParameterName)
                        {
                            IOrderedEnumerable<string> sortedPara = from para in feture.ImpactedParameters
                                                                    orderby para
                                                                    select para;
                            (feture as Feature)._impactedParameters = sortedPara.ToList().AsReadOnly();
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Refreshes every feature's data (from the ECM when readFromECM is set).
        /// </summary>
        public void RefreshAllFeatures(bool readFromECM)
        {
            foreach (Feature feature in _features)
            {
                // RefreshData reloads the raw value, original value, unit, limits and access flags
                // from the enable parameter but does not recompute Value, which only UpdateData
                // sets. A feature without an enable parameter only has its refresh callback run.
                feature.RefreshData(readFromECM);
            }
        }

        #endregion

        #region IEnumerable Members

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1"), SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public IEnumerator<Feature> GetEnumerator()
        {
            if (_features != null)
            {
                // Indexing instead of using the list's own enumerator means that changing the list
                // during iteration raises no InvalidOperationException, and Count is re-read on
                // each step. As with any iterator, nothing runs until the first MoveNext.
                for (int i = 0; i < _features.Count; i++)
                {
                    // Return features
                    yield return _features[i] as Feature;
                }
            }
        }

        #endregion
    }
}
