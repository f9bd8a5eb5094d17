/*
 * Presenter contract; SetModel supplies its ITestModel and Init its key path, error display value
 * and kernel.
 */
namespace Torlalor.INSITE.EGRValveActuatorTest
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
