/*
 * Presenter contract whose start, stop, init, load-page, set-model and unload methods line up
 * one-to-one with the events ITestView raises.
 */
using Torlalor.INSITE.CNL.Common;

#nullable enable
namespace Torlalor.INSITE.ElectronicFuelControlActuatorTest;

public interface ITestPresenter
{
    void StartTest();

    void StopTest();

    void Init(
      string? regKeyPath,
      object? errorDisplayValue,
      object? kernel);

    void LoadUIPage();

  #nullable disable
    void SetModel(ITestModel testModel);
#nullable enable
    void Unload();
}
