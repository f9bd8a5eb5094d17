using System.Collections.Generic;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
	/// <summary>
	/// This class contains FeatureExclusive Parameters information
	/// </summary>
	public class FeatureExclusiveParameter : EnumerableParameter, IFeatureExclusiveFnPElement
	{

		#region Member Variable
		/// <summary>
		/// Null until assigned; each entry pairs a feature with the parameter value for which it is
		/// exclusive.
		/// </summary>
		private List<FeatureExclusivityInfo> featureExclusivityInfo = null;
		#endregion

		#region Public Methods

		/// <summary>
		/// Initializes the parameter object
		/// </summary>
		/// <param name="parameterInfo">Information about the parameter</param>
		public override void Initialize(ParameterInfo parameterInfo)
		{
			// Adds no setup of its own, so the exclusivity list stays null after initialization
			// until the property is set.
			base.Initialize (parameterInfo);
		}


		#endregion

		#region Public Properties

		/// <summary>
		/// Will contain the list of features that are exclusive to this parameter and the specific value of this parameter for which the feature is exclusive
		/// </summary>
		public List<FeatureExclusivityInfo> FeatureExclusivityInfo
		{
			get
			{
				return featureExclusivityInfo;
			}
			set
			{
				// Stores the caller's list reference, so later changes to that list show through
				// here.
				featureExclusivityInfo = value;
			}
		} // End of FeatureExclusivityInfo

		#endregion
	} // End of FeatureExclusiveParameter class
} // End of Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
