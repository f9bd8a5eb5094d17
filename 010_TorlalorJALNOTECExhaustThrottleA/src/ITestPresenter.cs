/*
 * Presenter contract covering initialization, model binding, page load and unload, and starting or
 * stopping the test.
 */
namespace Torlalor.JALNOTEC.ExhaustThrottleAutoZeroTest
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
