/*
 * Presenter contract whose members line up with the view's events: Init, SetModel, LoadUIPage,
 * StartTest, StopTest and Unload.
 */
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.CylinderBankCutoutTest;

public interface ITestPresenter
{
	void StartTest();

	void StopTest();

	void Init(string regKeyPath, object errorDisplayValue, object kernel);

	void LoadUIPage();

	void SetModel(ITestModel testModel);

	void Unload();
}
