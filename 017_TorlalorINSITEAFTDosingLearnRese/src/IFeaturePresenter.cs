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
	/// Defines the interface for the feature presenter
	/// </summary>
	public interface IFeaturePresenter
	{
		#region Public Operations

		/// <summary>
		/// Receives the registry key path, error display value and kernel as untyped objects, so
		/// callers must pass the expected types. Call this before LoadUIPage.
		/// </summary>
		void Init(String regKeyPath, Object errorDisplayValue, Object kernel);

		/// <summary>
		/// Builds the page text and state; expects Init and SetModel to have supplied its
		/// dependencies.
		/// </summary>
		void LoadUIPage();

		/// <summary>
		/// Starts the model connection process
		/// </summary>
		/// <param name="featureModel">featureModel.</param>
		void SetModel(IFeatureModel featureModel);

		/// <summary>
		/// Releases what Init and SetModel set up; nothing should be called on the presenter
		/// afterwards.
		/// </summary>
		void Unload();

		#endregion
	}
}
