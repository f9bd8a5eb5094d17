/*
 * Contract for the presenter that starts and stops the test, receives its model, and loads and
 * unloads the UI page.
 */
namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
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
