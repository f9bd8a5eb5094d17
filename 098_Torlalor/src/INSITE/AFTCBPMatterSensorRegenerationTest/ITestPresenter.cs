/*
 * Declares the calls that set up a test presenter, give it its ITestModel, load or unload its
 * page, and start or stop the test.
 */
namespace Torlalor.INSITE.AFTCBPMatterSensorRegenerationTest
{
  using Torlalor.INSITE.CNL.Errors;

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
