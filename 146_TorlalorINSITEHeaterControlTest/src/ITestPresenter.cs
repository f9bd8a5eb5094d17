/*
 * Presenter contract covering setup with a model, page load and unload, test start and stop, and
 * start button state.
 */
namespace Torlalor.INSITE.HeaterControlTest
 {
   public interface ITestPresenter
   {
     void StartTest();

     void StopTest();

     void Init(string regKeyPath, object errorDisplayValue, object kernel);

     void LoadUIPage();

     void SetModel(ITestModel testModel);

     void Unload();

     void SetStartButtonState(bool state);
   }
 }
