/*
 * Presenter interface: it receives its model through SetModel and handles loading the page, saving
 * data to a file, resetting by type name, and unloading.
 */
namespace Torlalor.INSITE.AlternatorFeedbackMonitorVer2
{
	public interface IFeaturePresenter
	{
		void Init(string regKeyPath, object errorDisplayValue, object kernel);

		void LoadUIPage();

		void SetModel(IFeatureModel featureModel);

		void SaveDataToFile();

		void StartResetOperation(string resetType);

		void Unload();
	}
}
