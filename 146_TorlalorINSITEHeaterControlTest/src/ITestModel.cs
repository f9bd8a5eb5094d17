/*
 * Contract for a test model that holds status and state, checks preconditions, connection and
 * status, starts a test for a list of modes and stops it, and raises events for status changes,
 * errors, monitor updates and stopping.
 */
using System;
 using System.Collections.Generic;

 namespace Torlalor.INSITE.HeaterControlTest
 {
   public interface ITestModel
   {
     TestStatus TestStatus { get; set; }
     TestState CurrentTestState { get; set; }
     List<string> SupportedMonitorParametersList { get; }
     event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
     event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
     event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
     event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
     event EventHandler TestStopped;

     void CheckPrecondition();

     TestState StartTest(List<TestMode> testModes);

     TestState StopTest();

     ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

     string GetDisplayValue(string tokenId);

     bool CheckConnection();

     TestStatus CheckTestStatus();
   }
 }
