/*
 * Lets a caller initialise the presenter, attach a model, load the page and run the test.
 */
namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
	public interface ITestPresenter
	{
		void Init(string regKeyPath, object errorDisplayValue, object kernel);

		void LoadUIPage();

		void SetModel(ITestModel testModel);

		void StartTest();

		void StopTest();

		void Unload();
	}
}
