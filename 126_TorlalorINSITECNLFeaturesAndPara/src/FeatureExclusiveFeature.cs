using System.Collections.Generic;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    /// <summary>
    /// An enumerable feature that also carries feature exclusivity info, which it passes through
    /// FeatureInfo during initialization.
    /// </summary>
    public class FeatureExclusiveFeature : EnumerableFeature, IFeatureExclusiveFnPElement
    {
        private List<FeatureExclusivityInfo> _fExclusivityInfo;

        /// <param name="featureInfo"></param>
        public override void Initialize(FeatureInfo featureInfo)
        {
            // The feature keeps the exclusivity list that featureInfo carries. The list is attached
            // to featureInfo only for the base initialization. It is then cleared, so the shared
            // info object does not keep a reference to this feature's list.
            if (featureInfo.FeatureExclusivityInfo != null)
                FeatureExclusivityInfo = featureInfo.FeatureExclusivityInfo;
            featureInfo.FeatureExclusivityInfo = FeatureExclusivityInfo;
            base.Initialize(featureInfo);
            featureInfo.FeatureExclusivityInfo = null;
        }

        public List<FeatureExclusivityInfo> FeatureExclusivityInfo
        {
            get
            {
                return _fExclusivityInfo;
            }
            set
            {
                _fExclusivityInfo = value;
            }
        }
    }
}
