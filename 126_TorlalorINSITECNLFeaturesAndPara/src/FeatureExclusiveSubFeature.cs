/*
 * Enumerable sub-feature that also carries feature-exclusivity entries through
 * IFeatureExclusiveFnPElement. Initialize reads only FeatureExclusivityInfo from the info and does
 * not call the base Initialize. A failure is written through MessageLog rather than
 * SystemCommon.LogMsg and is not rethrown.
 */
using Torlalor.INSITE.CCL.UnitOfMeasure;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    /// <summary>
    /// Feature exclusive subfeature implementation
    /// </summary>
    public class FeatureExclusiveSubFeature : EnumerableSubFeature, IFeatureExclusiveFnPElement
    {
        #region public functions

        /// <summary>
        /// To initialize the subfeatureInfo
        /// </summary>
        /// <param name="subfeatureInfo"></param>
        public override void Initialize(SubFeatureInfo subfeatureInfo)
        {
            try
            {
                // The list reference is stored as given, so it is shared with the SubFeatureInfo
                // and is null whenever the info's list is null.
                FeatureExclusivityInfo = subfeatureInfo.FeatureExclusivityInfo;
            }
            catch (Exception ex)
            {
                MessageLog.Instance.WriteMessage($"Exception in Initialize :{ex.Message}", MessageType.Error);
            }
        }

        /// <summary>
        /// Property to store and retrieve exclusivityInfo
        /// </summary>
        public List<FeatureExclusivityInfo> FeatureExclusivityInfo { get; set; }
        #endregion
    }
}
