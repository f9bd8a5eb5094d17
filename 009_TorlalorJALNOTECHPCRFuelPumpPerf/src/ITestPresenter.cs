/*
 * Declares the presenter's calls for initialization with a registry key path, model setup, page
 * load and unload, and starting or stopping the test.
 */
namespace Torlalor.JALNOTEC.HPCRFuelPumpPerformanceTest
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
