using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Windows.Forms;

namespace Torlalor.INSITE.AFTDosingLearnReset
{
	/// <summary>
	/// Enum specifying the error codes possible
	/// </summary>
	public enum FeatureError
	{
		/// <summary>
		/// Numeric value is fixed so the code keeps its meaning wherever it is reported or
		/// compared; changing it alters what callers and logs see for an unexpected controller
		/// response.
		/// </summary>
		IncorrectResponceError = 12043,
	}

	/// <summary>
	/// Defines the interface for the feature model
	/// </summary>
	public interface IFeatureModel
	{
		/// <summary>
		/// Error occurred session for the feature.
		/// </summary>
		event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

		/// <summary>
		/// Carries out the reset operation
		/// </summary>
		/// <returns>
		/// Exit code
		/// </returns>
		int PerformReset();

		/// <summary>
		/// Check that this ECM is attached to an image
		/// </summary>
		/// <returns>bool It is attached to an image</returns>
		bool CheckImageConnection();
	}
}
