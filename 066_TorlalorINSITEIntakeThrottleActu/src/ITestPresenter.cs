/*
 * Declares the presenter calls for initializing, loading, starting, stopping, setting the model
 * and unloading the test page.
 */
namespace Torlalor.INSITE.IntakeThrottleActuatorTest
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
