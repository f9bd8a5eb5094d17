using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Localization;
using CNLFactory = Torlalor.INSITE.CNL.Factory.CNL_Factory;
using System.Windows.Forms;

namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
   public enum TestError
   {
      None = 0,

      // Stop Error
      StopOperationFailed = 15047,

      // It is safe to use the error codes 32000 and above for custom error codes
      FailedToReadParameterData = 48000,	// Failed to read parameter data.
      FailedToReadTestStatusEnum = 48001,	// Failed to read etestStatusEnum parameter data.
      
   }

   public enum TestMode
   {
      /// <summary>
      /// The numbers start at 1, so the default value 0 of a TestMode field is no defined mode.
      /// </summary>
      Mode1_ND = 1,
      Mode2_PD = 2,
      Mode3_MD = 3,
   }

   /// <summary>
   /// The state of the ECMTest
   /// </summary>
   public enum TestState
   {
      /// <summary>
      /// State 1 is not used, so code that walks these states in numeric order will skip a value.
      /// </summary>
      Initialize = 0,
      Running = 2,
      Stopped = 3,
      OperationFailed = 4,
      InvalidAppState = 5,
      InvalidArguments = 6,
   }

   /// <summary>
   /// Arguments for running start and stop operations.
   /// </summary>
   enum OperationInputArgument
   {
      /// <summary>
      /// Start and Stop are the argument values passed to the run operation; swapping the numbers
      /// would turn a start request into a stop.
      /// </summary>
      Start = 0,
      Stop = 1,
   }

   /// <summary>
   /// Enum for error during run operation event
   /// </summary>
   public enum RunOperationEventError
   {
      StartOperationFailed,	// Failed to start operation
      ReadOperationFailed,	// Failed to read operation
   }

   //DEF mechanism Enum
   public enum TestStatusEnum : int
   {
      /// <summary>
      /// These values are compared with the raw test status parameter read from the controller, so
      /// each number must stay as it is. 0x07 and 0x0A to 0x0D have no member.
      /// </summary>
      INACTIVE = 0x00,
      ACTIVE = 0x01,
      SCR_DOSER_PRIMING = 0x02,
      SCR_DOSER_DOSING = 0x03,
      SCR_DOSER_PURGING = 0x04,
      ACTIVE_PUMP_FAULT = 0x05,
      SCR_POST_DOSER_PURGING = 0x06,
      PROHIBITED_ENGINE_RUNNING = 0x08,
      ABORT_ENGINE_STOPPED = 0x09,
      TEST_COMPLETED = 0x0E,
      WAITING_FOR_ENGINE_RUNNING = 0x0F,
      /// <summary>
      /// Unknown (0xFF) lies outside the listed codes and can stand for any value that matches no
      /// other member.
      /// </summary>
      Unknown = 0xFF,

      /// <summary>
      /// The outcomes of a test run as the presenter names them. They lie above the byte the
      /// controller reports, so no raw status reads as one of them.
      /// </summary>
      PASS = 0x100,
      RUNNING,
      STOPPED,
      FAIL,
      COMPLETED,
      NOTSTARTED,
      VOIDED,
      NORESULT,
   }

   /// <summary>
   /// Identifiers of the localized messages used by the test.
   /// </summary>
   internal enum MessageIDs : int
   {
      Title = 1001,
      Subtitle = 1002,
      Instructions = 1003,
      /// <summary>
      /// The header and button ids below 1000 are a separate number range from the test's own 1001
      /// to 1022 ids.
      /// </summary>
      StatusHeader = 351,
      MonitorsHeader = 353,
      InstructionsHeader = 352,
      ShowButton = 6,
      ParameterText = 273,
      ValueText = 274,
      UnitText = 237,
      /// <summary>
      /// Each status message id keeps its number apart from the others; two statuses sharing an id
      /// would show the same text.
      /// </summary>
      Active_MsgId3251 = 1005,
      Inactive_MsgId3252 = 1006,
      PRIMING_MsgId3253 = 1007,
      DOSING_MsgId3254 = 1008,
      PURGING_MsgId3255 = 1009,
      AbortEngStop_MsgId3256 = 1010,
      Completed_MsgId3257 = 1011,
      ActPumpFault_MsgId3258 = 1012,
      PostDSRPurging_MsgId3259 = 1013,
      InvArg_MsgId3260 = 1014,
      ProhibEngRun_MsgId3432 = 1016,
      WaitingForEng_MsgId3433 = 1017,
      inputsHeader = 1004,
      WarningHeader = 31,
      ParameterMissing = 315,
      PopUpMsgId3262 = 1015,
      PopUpMsgId3437 = 1021,
      TestMode1 = 1018,
      TestMode2 = 1019,
      TestMode3 = 1020,
      Btn_OK = 1022,
      StopTest = 34,
      WarningInvalidApplication = 35,
      ReadOperationFailed = 36,
   }

   /// <summary>
   /// This interface contains the model methods for execution of the AFT DEF Doser Pump Manual Override Test.
   /// </summary>
   public interface ITestModel
   {
      /// <summary>
      /// Run Test operation to load.
      /// </summary>
      void Load();

      /// <summary>
      /// Fills the monitor list; the presenter reads SupportedMonitorParametersList after this call
      /// to size the grid.
      /// </summary>
      void SetMonitorParameters();


      #region Execution

      /// <summary>
      /// Starts the test.
      /// </summary>
      /// <returns>The new TestState</returns>
      TestState StartTest();

      /// <summary>
      /// Stops the test.
      /// </summary>
      /// <returns>The new TestState</returns>
      TestState StopTest();

      #endregion


      #region Query Methods

      /// <summary>
      /// Gets the parameter Status information.
      /// </summary>
      /// <param name="parameterId">The parameterId of the display item.</param>
      /// <returns>ParameterDisplayInfo instance</returns>
      ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

      /// <summary>
      /// Checks the value of the test status parameter.
      /// </summary>
      /// <returns>TestStatusEnum</returns>
      TestStatusEnum CheckTestStatus(); 

      #endregion


      #region Events

      /// <summary>
      /// Event triggered when the test status is updated.
      /// </summary>
      event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

      /// <summary>
      /// Event triggered when an error has occurred. Typically, the CNL is displaying an error dialog box.
      /// </summary>
      event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

      /// <summary>
      /// Event triggered when an error has occurred in a run operation.
      /// </summary>
      event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

      /// <summary>
      /// This event is triggered after successful monitoring parameter
      /// </summary>
      event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

       /// <summary>
      /// Event triggered when the test is stopped.
      /// </summary>
      event EventHandler TestStopped;

      #endregion

      /// <summary>
      /// The list of supported monitor parameters.
      /// </summary>
      List<String> SupportedMonitorParametersList { get;  }

      #region Properties

      /// <summary>
      /// The current state of the test.
      /// </summary>
      TestState CurrentTestState
      {
         // The setter is public, so any caller can change the state without going through
         // StartTest or StopTest.
         get;
         set;
      }

      //Set User INPUT Parameter According to option selected in Input Area. 
      //Saving User select Option into this property.
      TestMode SetUserInput
      {
         // This only stores the selected mode. A running test takes a new mode through
         // ModeChangedResendOperation.
         get;
         set;
      }

      #endregion

      /// <summary>
      /// Resend the start operation again when Test Mode changed and while
      /// the test is already in running state.
      /// </summary>
      void ModeChangedResendOperation();

      /// <summary>
      /// The name of the test in the menu.
      /// </summary>
      string MenuName { get; }

      /// <summary>
      /// Checks what the selected test mode needs before the test starts.
      /// </summary>
      bool PreRunAdjustments();

      /// <summary>
      /// Raises ErrorOccurred for the last error of the model, if there was one.
      /// </summary>
      void CheckForErrors();

      /// <summary>
      /// Event triggered when a run operation has returned with an error.
      /// </summary>
      event EventHandler<RunOperationEventArgs> RunOperationEventOccurred;

      /// <summary>
      /// Reads every monitor parameter once and raises MonitorUpdated for each.
      /// </summary>
      bool SnapShot();

      /// <summary>
      /// Monitors the given parameters while the test runs.
      /// </summary>
      bool MonitorParameterData(IList<string> parameterIds);

      /// <summary>
      /// Reads the given parameters once and raises MonitorUpdated for each.
      /// </summary>
      bool SnapShotParameterData(IList<string> parameterIds);

      /// <summary>
      /// Sets the display names and units of parameters.
      /// </summary>
      void UpdateParameterList(Dictionary<string, ParameterDisplayInfo> parameterList);

      /// <summary>
      /// Reads the display names and units of the monitor parameters from the metadata.
      /// </summary>
      void GetParameterDefinitions();
   }

}
