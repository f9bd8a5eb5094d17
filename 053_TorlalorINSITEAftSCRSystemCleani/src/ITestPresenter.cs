/*
 * Declares presenter calls for setup through Init and SetModel, page load and unload, and test
 * start and stop.
 */
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    public interface ITestPresenter
    {
        void StartTest();
        void StopTest();
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
        void LoadUIPage();
        void SetModel(ITestModel testModel);
        void UnloadUIPage();
    }
}
