using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Torlalor.INSITE.Kernel.Common;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.CommunicationServices;
using COLLECTIONLib;
using Torlalor.INSITE.MessageLogger;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// Caches feature definitions by feature id, then ECU type. The lookups here see only features
    /// that were already requested through GetFeatureDefinition.
    /// </summary>
    internal class FeatureDefinitions : IFeatureDefinitions
    { 
        #region Accessors/Mutators

        private MetadataProvider _metadataProvider;

        #endregion

        private Dictionary<int, Dictionary<int, IFeatureDefinition>> _dictionary = new Dictionary<int, Dictionary<int, IFeatureDefinition>>();

        #region Constructors/Initialization

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FeatureDefinitions(MetadataProvider provider)
        {
            _metadataProvider = provider;
        }

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IFeatureDefinition GetFeatureDefinition(int ecuType, int featureId)
        {
            var xFeatureDictionary = _dictionary.GetOrCreate(
                    featureId, _ =>
                    new Dictionary<int, IFeatureDefinition>());

            // A null result from the provider is cached too, so IsFeatureSupported keeps returning
            // false without asking the provider again.
            var xFeatureDefinition = xFeatureDictionary.GetOrCreate(ecuType,
                _ => _metadataProvider.CreateFeatureDefinition(ecuType, featureId));
            return xFeatureDefinition;
        }

        /// <summary>
        /// Gets the list of features supported for a particular ECU type
        /// </summary>
        /// <param name="ecuType">ecu to get feature list for</param>
        /// <returns>feature list</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<int> GetFeaturesForECU(int ecuType)
        {
            var xFeatureList = new List<int>();

            foreach (int key in _dictionary.Keys)
            {
                // Counts features cached for this ECU type, skipping those cached as null, that
                // is, as unsupported.
                if (_dictionary[key].ContainsKey(ecuType) == true && _dictionary[key][ecuType] != null)
                {
                    xFeatureList.Add(key);
                }
            }

            return xFeatureList;
        }

        /// <summary>
        /// Gets the list of features that support a particular parameter for the given ECU Type
        /// </summary>
        /// <param name="ecuType">ecu type to check for</param>
        /// <param name="parameterId">parameter to check for</param>
        /// <returns>list of features, or empty list</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<int> GetFeaturesForParameter(int ecuType, int parameterId)
        {            
            var xFeatureList = new List<int>();

            if (_dictionary == null)
                _dictionary = new Dictionary<int, Dictionary<int, IFeatureDefinition>>();

            foreach (var feature in _dictionary)
            {
                if (feature.Value.ContainsKey(ecuType) && feature.Value[ecuType] != null)
                {
                    // A null definition cached for this ECU type is skipped above.
                    if ((feature.Value[ecuType].Parameters).Contains(parameterId))
                    {
                        xFeatureList.Add(feature.Key);
                    }
                }
            } // foreach
            return xFeatureList;
        }
        /// <summary>
        /// Gets the hierarchy of parameters/features to write out (i.e. what parameters/features to write to the rps files)
        /// Parameters returned are depenedent upon ECU.  For example a feature x may be a wildcard for one ecu and a snapshot for another.
        /// </summary>
        /// <param name="ecuType">ECU Type to select parameters/features for</param>
        /// <param name="parameterId">parameter Id to get associated features for</param>
        /// <param name="connectionId">connection Id of the selected connection</param>
        /// <param name="moduleId">the module of the parameter to read (only meaningful for VPS readers)</param>
        /// <returns>list of parameters</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "TBD Why this is not a factor in C# code is far beyond me")]
        public IList<string> GetFeaturesHierarchyForParameter(int ecuType, int parameterId, int connectionId, int moduleId, IECUDataService ecuDataService)
        {
            // Entries are prefixed with "L:" for the requested parameter, "F<code>:" for a feature
            // and "P:" for a parameter. Register ranges come first in the result, followed by
            // labels.
            var xParameterIDAndRegisterNames = new List<string>();
            var xParameterIDAndNames = new List<string>();
            var xFeatureParameterMapping = new Dictionary<int, List<int>>();

            List<int> y4555DependentIds = ecuDataService.Get4555ParameterGroup(parameterId);
            // More than one parameter in the group marks a wide parameter whose features must
            // cover the whole group.
            var xIsWideParameter = y4555DependentIds.Count > 1;

            // Iterate over all features and add those to the features list that contain the 
            // selected parameters corresponding to the ecu
            foreach (var xFeature in _dictionary)
            {
                var xData = xFeature.Value.GetOrNull(ecuType);
                if (xData != null)
                {
                    foreach (var xParameterId in y4555DependentIds)
                    {
                        if (xData.Parameters.Contains(xParameterId))
                        {
                            if (xFeatureParameterMapping.ContainsKey(xFeature.Key) == false)
                            {
                                xFeatureParameterMapping.Add(xFeature.Key, new List<int>());
                            }
                            xFeatureParameterMapping[xFeature.Key].Add(xParameterId);
                        }
                    }
                }
            }

            if (xIsWideParameter)
            {
                List<int> xFeatureCandidates = new List<int>();
                Dictionary<int, IParameterProperty> connectableParameterPropertiesMap = ecuDataService.FetchConnectableProperties(y4555DependentIds, connectionId);
                // The label comes from the first id in the group; this throws if the map lacks
                // that id.
                xParameterIDAndNames.Add(string.Format("L:{0}", connectableParameterPropertiesMap[y4555DependentIds[0]].Label));
                xParameterIDAndRegisterNames.Add(string.Format("L:{0}", connectableParameterPropertiesMap[y4555DependentIds[0]].RegisterRange));

                foreach (int xFeatureID1 in xFeatureParameterMapping.Keys)
                {
                    // Only features that hold every parameter in the group qualify. For a group of
                    // 3, a feature holding 2 of them is skipped.
                    if (xFeatureParameterMapping[xFeatureID1].Count == y4555DependentIds.Count)
                        xFeatureCandidates.Add(xFeatureID1);
                }

                if (xFeatureCandidates.Count != 0)
                {
                    foreach (int xFeature in xFeatureCandidates)
                    {
                        IFeatureDefinition xFeatureDefinition = this.GetFeatureDefinition(ecuType, xFeature);
                        if (xFeatureDefinition == null)
                        {
                            continue;
                        }
                        // The detect type indexes the code table directly, so a value outside 0..8
                        // throws IndexOutOfRangeException.
                        xParameterIDAndNames.Add(string.Format("F{0}:{1}", xFeatureDetectTypes[xFeatureDefinition.DetectType], xFeatureDefinition.Name));

                        // If feature is User Selectable, then register all User Selectable parameters, regardless of capabilities.
                        // Also, if Feature is auto-detectable, assumed supported, and will be detected during sync connection.
                        if (xFeatureDefinition.DetectType == Features.UserSelectable ||
                            xFeatureDefinition.DetectType == Features.AutoDetectable)
                        {
                            // For these detect types, parameters are written here and again by the
                            // loop below unless they are in the group, so duplicates can occur.
                            foreach (int xParameter in xFeatureDefinition.Parameters)
                            {
                                IParameterProperty xParameterProperty = ecuDataService.GetParameterProperty(xParameter);
                                xParameterIDAndNames.Add(string.Format("P:{0}", xParameterProperty.Label));
                                xParameterIDAndRegisterNames.Add(string.Format("P:{0}", xParameterProperty.RegisterRange));
                            } // foreach
                        }

                        foreach (int xParameter in xFeatureDefinition.Parameters)
                        {
                            if (y4555DependentIds.Contains(xParameter))
                            {
                                continue;
                            }
                            IParameterProperty xParameterProperty = ecuDataService.GetParameterProperty(xParameter);
                            xParameterIDAndNames.Add(string.Format("P:{0}", xParameterProperty.Label));
                            xParameterIDAndRegisterNames.Add(string.Format("P:{0}", xParameterProperty.RegisterRange));
                        } // foreach
                    }
                } // if
            }
            else
            {
                int xParameterId = parameterId;
                if (y4555DependentIds.Contains(parameterId) == false)
                {
                    // This key is a parameter id, not a feature id. It sits in the same map, so it
                    // also takes part in the weighting below.
                    y4555DependentIds.Add(parameterId);
                    xFeatureParameterMapping.Add(parameterId, new List<int>());
                    xFeatureParameterMapping[parameterId].Add(parameterId);
                }

                Dictionary<int, IParameterProperty> connectableParameterPropertiesMap = ecuDataService.FetchConnectableProperties(y4555DependentIds, connectionId);

                    xParameterIDAndNames.Add(string.Format("L{0}:{1}", 0, connectableParameterPropertiesMap[xParameterId].Label));
                    xParameterIDAndRegisterNames.Add(string.Format("L{0}:{1}", 0, connectableParameterPropertiesMap[xParameterId].RegisterRange));

                bool y4555Ordering;
                var y4555DependentIdsDictionary = new Dictionary<int, int>();


                    Dictionary<int, int> y4555DependentIdsDictionaryCopy = ecuDataService.Get4555ParameterGroupAsDictionary(xParameterId);
                    y4555DependentIdsDictionary.Clear();

                    int xParameterIndex = parameterId;
                    foreach (var item in y4555DependentIdsDictionaryCopy)
                    {
                        // Each group member is given a sequential number starting at parameterId,
                        // in the dictionary's order.
                        y4555DependentIdsDictionary.Add(item.Key, xParameterIndex++);
                    }


                // Scores count times 100 plus the detect value; the search starts at the highest
                // score present. The loop stops at the highest score that has candidates.
                int xMaxWeightedFeatureValue = 0;
                foreach (var xFeatureId in xFeatureParameterMapping.Keys)
                {
                    xMaxWeightedFeatureValue = Math.Max(xMaxWeightedFeatureValue, xFeatureParameterMapping[xFeatureId].Count * 100 + GetFeatureValue(ecuType, xFeatureId));
                }
                for (int x = xMaxWeightedFeatureValue; x > 0; x--)
                {                    
                    var xFeatureCandidates = new List<int>();

                    foreach (var xFeatureId in xFeatureParameterMapping.Keys)
                    {
                        // GetFeatureValue ranks a key with no definition for this ECU type
                        // lowest.
                        int xWeightedFeatureValue = (int)xFeatureParameterMapping[xFeatureId].Count * 100 + GetFeatureValue(ecuType, xFeatureId);
                        if (xWeightedFeatureValue == x)
                            xFeatureCandidates.Add(xFeatureId);
                    }

                    if (xFeatureCandidates.Count != 0)
                    {
                        IFeatureDefinition xFeatureDefinition;
                        for (int xWeightedI = 0; xWeightedI < xFeatureCandidates.Count; xWeightedI++)
                        {
                            int xFeatureId = xFeatureCandidates[xWeightedI];
                            xFeatureDefinition = this.GetFeatureDefinition(ecuType, xFeatureId);

                            if (xFeatureDefinition == null)
                            {
                                continue;
                            }

                            // There is a secondary dependency on the position of the parameter in a 4555 list --
                            // Send issues both wildcard and non-wildcard params that were not requested to INSITE
                            // That is, unrequested inferred data (i.e. parameters, features)
                            y4555Ordering = true;
                            // A feature is skipped when it holds a parameter that is neither
                            // mapped, nor the requested one, nor the sequential number of a mapped
                            // group member.
                            foreach (var xParameter in xFeatureDefinition.Parameters)
                            {
                                if (y4555DependentIdsDictionary.GetOrNull(parameterId) == xParameter)
                                {
                                    continue;
                                }
                                if (xFeatureParameterMapping[xFeatureId].Contains(xParameter) == false &&
                                    xParameter != parameterId &&
                                    xFeatureParameterMapping[xFeatureId].Contains(y4555DependentIdsDictionary.GetOrNull(xParameter)) == false)
                                {
                                    y4555Ordering = false;
                                    break;
                                }
                            }
                            if (y4555Ordering == false)
                            {
                                continue;
                            }

                            xParameterIDAndNames.Add(string.Format("F{0}:{1}", xFeatureDetectTypes[xFeatureDefinition.DetectType], xFeatureDefinition.Name));

                            // If feature is User Selectable, then register all User Selectable parameters, regardless of capabilities.
                            if (xFeatureDefinition.DetectType == Features.UserSelectable ||
                                xFeatureDefinition.DetectType == Features.AutoDetectable)
                            {
                                foreach (var xParameter in xFeatureDefinition.Parameters)
                                {
                                    IParameterProperty xParameterProperty = ecuDataService.GetParameterProperty(xParameter);
                                    xParameterIDAndNames.Add(string.Format("P:{0}", xParameterProperty.Label));
                                    xParameterIDAndRegisterNames.Add(string.Format("P:{0}", xParameterProperty.RegisterRange));
                                } // foreach
                            }

                            foreach (var xParameter in xFeatureDefinition.Parameters)
                            {
                                // Skips the requested parameter, zero and the requested
                                // parameter's own sequential number. Properties must contain every
                                // other id.
                                if (xParameter == xParameterId || xParameter == 0 || xParameter == y4555DependentIdsDictionary.GetOrNull(xParameterId))
                                {
                                    continue;
                                }

                                xParameterIDAndNames.Add(string.Format("P:{0}", ecuDataService.Properties[xParameter].Label));
                                xParameterIDAndRegisterNames.Add(string.Format("P:{0}", ecuDataService.Properties[xParameter].RegisterRange));
                            }
                        }

                        // Only the first score level that has candidates is written out.
                        break;
                    }
                } // for
            }

            xParameterIDAndRegisterNames.AddRange(xParameterIDAndNames); //append resultant lists together with register names first
            return xParameterIDAndRegisterNames;
        }

        /// <summary>
        /// Convert feature detect type to a host, user-readable, resource.  This is NOT locale-dependent.
        /// </summary>
        private string[] xFeatureDetectTypes = new string[]
         {
             "IE",   // InternalETInterrogate,
             "AA",   // AlwaysAvailable,
             "AD",   // AutoDetectable,
             "AE",   // AvailableEquipmentDetail,
             "ED",   // EngineData,
             "SR",   // SecuritySeedResponse,
             "UD",   // UserSelectable,
             "PD",   // ProtectedAccessDetectable
             "XX"    // not now, never
         };

        /// <summary>
        /// Gets the feature value.
        /// </summary>
        /// <returns>Integer value of the feature</returns>
        private int GetFeatureValue(int ecuType, int id)
        {
            var xFeatureDefinition = this.GetFeatureDefinition(ecuType, id);
            int xValue;

            // A missing definition ranks lowest. Lower detect values rank a
            // feature lower during the hierarchy search.
            if (xFeatureDefinition == null)
            {
                return 0;
            }

            switch(xFeatureDefinition.DetectType)
            {
                case Features.InternalETInterrogate:
                    xValue = 20;
                    break;

                case Features.AlwaysAvailable:
                    xValue = 40;
                    break;

                case Features.AutoDetectable:
                    xValue = 45;
                    break;

                case Features.ProtectedAccessDetectable:
                    xValue = 45;
                    break;

                case Features.AvailableEquipmentDetection:
                    xValue = 50;
                    break;

                case Features.EngineData:
                    xValue = 60;
                    break;

                case Features.SecuritySeedResponse:
                    xValue = 70;
                    break;

                case Features.UserSelectable:                
                default:
                    xValue = 100;
                    break;
            }

            return xValue;
        }

        /// <summary>
        /// Indicates whether parameter is an enable or parameter in a given feature.  Read/Write status is neglected
        /// under this check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsParameterInFeature(int ecuType, int featureId, int parameterId)
        {
            IFeatureDefinition xFeatureDefinition = GetFeatureDefinition(ecuType, featureId);
            return xFeatureDefinition != null && xFeatureDefinition.Parameters.Contains(parameterId);
        }

        /// <summary>
        /// Checks to see if a specific feature is supported by the ECU
        /// </summary>
        /// <param name="ecuType">ecu to check for</param>
        /// <param name="featureId">feature Id to check for</param>
        /// <returns>true if ECU is supported; false otherwise</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsFeatureSupported(int ecuType, int featureId)
        {
            return GetFeatureDefinition(ecuType, featureId) != null;
        }        

        #endregion
    } // class
}
