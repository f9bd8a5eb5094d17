using Torlalor.INSITE.BatteryPackIsolationReset;

namespace Torlalor.INSITE.BatteryPackIsolationReset
{

	/// <summary>
	/// Interface for Features Presenter
	/// </summary>
	public interface IFeaturesPresenter
	{
		/// <summary>
		/// Initialize the presenter
		/// </summary>
		void Init(string regKeyPath, object errorDisplayValue, object kernel);

		/// <summary>
		/// Load the UI
		/// </summary>
		void LoadUIPage();

		/// <summary>
		/// Set the feature model
		/// </summary>
		/// <param name="featureModel">Model interface for features</param>
		void SetModel(IFeaturesModel featureModel);

		/// <summary>
		/// Prepare to unload the features
		/// </summary>
		void Unload();

		/// <summary>
		/// Force the Reset Feature Sequence to Begin
		/// </summary>
		void OnResetFeature();

	}
}
