using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.FuelLevelOverrideTest
{
   #region Data Types / Enums / Event Args 

   /// <summary>
   /// FuelLevelOverrideTest operation names
   /// </summary>
   internal enum OperationInputArgument
   {
      /// <summary>
      /// Explicit values keep the operation names stable wherever the numeric value is used instead
      /// of the name.
      /// </summary>
      Start = 0,
      Stop = 1,
   }
   #endregion

   #region Error Enums

   /// <summary>
   /// Run Operation Event error enums.
   /// </summary>
   public enum RunOperationEventError
   {
      /// <summary>
      /// Carried in RunOperationEventArgs through ErrorOccurredInOperation, which keeps it apart
      /// from the general ErrorOccurred event.
      /// </summary>
      StartOperationFailed = 0,
      ReadOperationFailed = 1,
   }

   #endregion

   #region Message Enums

   /// <summary>
   /// FuelLevelOverrideTest Message IDs.
   /// Each message ID cooresponds to a constant resource string in the corresponding 
   /// message resource file associated with each language.
   /// </summary>
   public enum MessageIDs
   {
      /// <summary>
      /// Values are resource string IDs, not positions, so they are not contiguous: Instructions is
      /// 5 while the rest run from 221. Renumbering breaks the lookup in the language resource
      /// files.
      /// </summary>
      Title = 221,
      Subtitle = 222,
      Instructions = 5,
      MsgID3100 = 223,
      MsgID3101 = 224,
      MsgID3102 = 225,
      MsgID3103 = 226,
      MsgID3104 = 227,
      MsgID3009 = 228,
      Inputs = 229,
      Monitor = 230,
      Status = 231,
      ApplyButton = 232,
      FuelLevelOverride = 233,
      ShowButton = 234,
      NameHeader = 235,
      ValueHeader = 236,
      UnitsHeader = 237,
      MsgID3111 = 238,
   }

   #endregion

   #region Interfaces

   /// <summary>
   /// FuelLevelOverrideTest Test Model interface
   /// </summary>
   public interface ITestModel
   {
      List<string> SupportedMonitorParametersList
      {
         get;
      }

      event EventHandler<TestStatus> TestStatusUpdated;

      event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

      event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

      event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

      event EventHandler<MessageIDs> StatusMessageUpdated;

      /// <summary>
      /// Returns the resulting state instead of throwing, so callers must check for
      /// OperationFailed, InvalidAppState or InvalidArgs, not just Running.
      /// </summary>
      TestState StartTest();

      TestState StopTest();

      ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

      event EventHandler TestStopped;

      /// <summary>
      /// The bool says whether the Apply button should be enabled; the presenter passes it on to
      /// ITestView.UpdateApplyButtonState.
      /// </summary>
      event EventHandler<bool> ApplyButtonEnable;

      TestStatus TestStatus { get; set; }

      /// <summary>
      /// Holds the value that SendOperationForNewValue sends, so set it first.
      /// </summary>
      int SetUserInput { get; set; }

      TestState CurrentTestState { get; set; }

      /// <summary>
      /// Sends SetUserInput as the new fuel level.
      /// </summary>
      void SendOperationForNewValue();
   }

   /// <summary>
   /// FuelLevelOverrideTest Test Presenter interface
   /// </summary>
   public interface ITestPresenter
   {
      void StartTest();

      void StopTest();

      /// <summary>
      /// errorDisplayValue and kernel are object here, but the view's Initialize event expects an
      /// IErrorDisplay as its second argument.
      /// </summary>
      void Init(string regKeyPath, object errorDisplayValue, object kernel);

      void LoadUIPage();

      void SetModel(ITestModel testModel);

      void Unload();

      void ApplyNewValue();

      void ChangeStartButtonState(bool isEnable);

      /// <summary>
      /// Stores the spinner value only; ApplyNewValue is what sends it.
      /// </summary>
      void SetUserInput(int numericUpDownValue);

      TestState CurrentTestState { get; }
   }

   /// <summary>
   /// FuelLevelOverrideTest Test View interface.
   /// </summary>
   public interface ITestView
   {
      /// <summary>
      /// Occurs when the exit button is pressed. Fire event request
      /// to check if we are allowed to exit or not.
      /// </summary>
      event Func<bool> CanExitRequested;

      /// <summary>
      /// Occurs when the start button is pressed. Fire event request
      /// to check if we are allowed to exit or not when a test is active.
      /// </summary>
      event Func<bool> TestActiveRequested;

      /// <summary>
      /// Occurs when Start button is pressed and test is started
      /// </summary>
      event Action OnStartTest;

      /// <summary>
      /// Occurs when stop test button is pressed and current test is stopped
      /// </summary>
      event Action OnStopTest;

      /// <summary>
      /// Occurs when the LoadUIPage method is invoked on the view. 
      /// The LoadUIPage method gets called by the presenter 
      /// when the Load method is called on it.
      /// </summary>
      event Action LoadUIPage;

      /// <summary>
      /// Occurs by the Unload method of the Presenter.
      /// The Unload method gets called after the Exit button is pressed
      /// and all the validations have passed. 
      /// </summary>
      event Action UnloadUIPage;

      /// <summary>
      /// Occurs when SetModel method is invoked on the view.
      /// </summary>
      event Action<ITestModel> SetModel;

      /// <summary>
      /// Occurs by the Init method of the Presenter.
      /// Is used to initialize the form with parameters like reg key path, error display, kernel
      /// or any other initialization value required by the presenter.
      /// </summary>
      event Action<string, Torlalor.INSITE.CNL.Errors.IErrorDisplay, object> Initialize;

      /// <summary>
      /// Set the row count before PopulateMonitorGrid or UpdateMonitorGridParameterValue address a
      /// row.
      /// </summary>
      void SetMonitorGridRowCount(int rowCount);

      void WriteGridHeader(string parameter, string value, string unit);

      /// <summary>
      /// UpdateStatusArea method to updated the status area.
      /// </summary>
      /// <param name="status"></param>
      void UpdateStatusArea(string status);

      void UpdateApplyButtonState(bool isEnable);

      void InitializeUI(string applyButtonHeader, string inputsHeader, string statusHeader, string monitorsHeader, string fuelLevelOverrideHeader);

      /// <summary>
      /// Set the windows title message.
      /// </summary>
      /// <param name="title">Title message.</param>
      void SetTitle(string title);

      /// <summary>
      /// Set the subtitle message.
      /// </summary>
      /// <param name="subTitle">Subtitle message.</param>
      void SetSubtitle(string subTitle);

      void PopulateMonitorGrid(Int32 row, string displayName, string unit);

      /// <summary>
      /// The row must match the row used in PopulateMonitorGrid for the same parameter.
      /// </summary>
      void UpdateMonitorGridParameterValue(Int32 row, String value);
   }

   #endregion

   #region Enums
   /// <summary>
   /// Test Status enum.
   /// </summary>
   public enum TestStatus
   {
      Inactive = 0,
      Active = 1,
      Complete = 2,

      /// <summary>
      /// Sits outside the 0..2 range so it cannot be mistaken for a real status; callers should
      /// treat it as a status that could not be determined.
      /// </summary>
      Unknown = 0xFF
   }

   /// <summary>
   /// Test state enum.
   /// </summary>
   public enum TestState
   {
      /// <summary>
      /// Precondition comes before Running, so a start can stop there without the test ever
      /// running.
      /// </summary>
      Initialize = 0,

      Precondition = 1,

      /// <summary>
      /// Test is Running
      /// </summary>
      Running = 2,

      /// <summary>
      /// Test is stopped
      /// </summary>
      Stopped = 3,

      /// <summary>
      /// Operation failed
      /// </summary>
      OperationFailed = 4,

      /// <summary>
      /// Application State is Invalid
      /// </summary>
      InvalidAppState = 5,

      /// <summary>
      /// Invalid Input Arguments.
      /// </summary>
      InvalidArgs = 6
   }

   /// <summary>
   /// Test error enums.
   /// </summary>
   public enum TestError
   {
      /// <summary>
      /// Values other than None are numeric error codes, so changing one changes the code that gets
      /// reported. StopOperationFailed is not in the 48000 range of the others.
      /// </summary>
      None = 0,  //No error

      FailedToReadParameterData = 48000,
      FailedToReadTestStatusEnum = 48001,
      StopOperationFailed = 15047
   }
   #endregion
}
