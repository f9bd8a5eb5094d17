namespace Torlalor.INSITE.AFTCBPMatterSensorRegenerationTest
{
  using System;
  using Torlalor.INSITE.CNL.Errors;
  using Torlalor.INSITE.CNL.Localization;

  /// <summary>
  /// Windows Forms view; user actions and setup reach the presenter as events.
  /// </summary>
  public interface ITestView
  {
    void UpdateStatusArea(string status);

    void InitializeUI(string statusHeader, string monitorsHeader);

    void SetTitle(string title);

    void SetSubtitle(string subTitle);

    void ShowProgressBar();

    void CloseProgressBar();

    /// <summary>
    /// The precondition area: its header, the instructions and the text of its Show button, which
    /// checks the precondition again.
    /// </summary>
    void SetInstructions(string instructionsHeader, string instructions, string showButtonText);

    /// <summary>
    /// Names a row of the monitor grid; row 0 is the grid's header.
    /// </summary>
    void PopulateMonitorGrid(int row, string displayName, string unit);

    void UpdateMonitorGridParameterValue(int row, string value);

    /// <summary>
    /// Lets the view ask whether it may close.
    /// </summary>
    event Func<bool> CanExitRequested;

    /// <summary>
    /// Lets the view ask whether a test is running.
    /// </summary>
    event Func<bool> TestActiveRequested;

    event Action OnStartTest;

    event Action OnStopTest;

    event Action LoadUIPage;

    event Action UnloadUIPage;

    event Action<ITestModel> SetModel;

    /// <summary>
    /// Carries the same setup values that ITestPresenter.Init receives.
    /// </summary>
    event Action<string, IErrorDisplay, object> Initialize;
  }
}
