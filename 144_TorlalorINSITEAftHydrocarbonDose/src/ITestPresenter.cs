/*
 * Presenter contract tying the test page to its model: it takes the model and host settings, loads
 * the page, runs the test and unloads.
 */
using Torlalor.INSITE.CNL.Factory;

namespace Torlalor.INSITE.AftHydrocarbonDoserSysTest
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
