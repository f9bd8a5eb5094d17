/*
 * Declares the presenter's calls to initialise, load, bind a model, run, stop and unload.
 */
using Torlalor.JALNOTEC.CNL.Errors;

namespace Torlalor.JALNOTEC.ExhaustThrottleHysteresisTest
{
	public interface ITestPresenter
	{
		void StartTest();

		void StopTest();

		void Init(string regKeyPath, object errorDisplayValue, object kernel);

		void LoadUIPage();

		void SetModel(ITestModel testModel);

		void Unload();
	}
}
