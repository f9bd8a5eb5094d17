namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    using System;
    using System.Collections.Generic;
    using Torlalor.JALNOTEC.CNL.Common;
    using Torlalor.JALNOTEC.CNL.Errors;
    using Torlalor.JALNOTEC.CNL.Events;
    using Torlalor.JALNOTEC.CNL.Localization;
    using Torlalor.JALNOTEC.ECMICT;
    using Torlalor.JALNOTEC.MessageLogger;
    using Torlalor.JALNOTEC.Modules.Services;
    using System.Threading;

    /// <summary>
    /// Defines the <see cref="TestPresenter" />
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        /// <summary>
        /// The view, model and publisher are only set by the one-argument constructor, SetModel and
        /// Init, so members called before those run will hit a null reference.
        /// </summary>
        private ITestView m_View;
        private ITestModel m_Model;
        private ILocalizedStringProvider m_LocalizedStringProvider;
        private object m_SyncRoot;
        private IEventPublisher m_EventPublisher;
        private IErrorDisplay m_ErrorDisplay;
        private Dictionary<string, int> m_MonitorGridDictionary;
        private TestStatus m_TestStatus;
        private string m_TestDuration = "00:00";
        public TestPresenter()
       {
        }

   
        /// <summary>
        /// The grid rows, inputs and operations are built here, before a model exists, so the view
        /// layout does not depend on an ECM connection.
        /// </summary>
        public TestPresenter(ITestView testView)
        {

            m_View = testView;
            m_EventPublisher = new EventPublisher();
          
          

            m_View.AddGridRows(2);
            m_View.AddInputs();
            m_View.AddOperations();

            
        }
        private bool IsECMServicesConnected()
        {
            return true;
        }
        #region ITestPresenter Members
        public void SetModel(ITestModel testModel)
        {
            m_Model = testModel;
        }

        public void LoadUIPage()
        {
            try
            {
                if (m_Model.IsECMConnected)
                {
                    LoadMonitorGridParameters();
                }
            }
            catch (Exception e)
            {
                m_EventPublisher.Publish(new RunOperationEventArgs(new RunOperationEventError((int)TestErrors.InvalidApplicationState, TestErrorDescriptions.ConnectToMaster)));
            }
        }

        /// <summary>
        /// Init must follow SetModel, because it calls into m_Model; the sync root it fetches is
        /// what StopTest and UnsubscribeModelEvents lock on.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            m_ErrorDisplay = errorDisplayValue as IErrorDisplay;
            // A display object that is not an IErrorDisplay is rejected here rather than failing
            // later when an error has to be shown.
            if (m_ErrorDisplay == null) throw new ArgumentException("Error Manager Stub is Invalid", "errorDisplayValue");

            m_Model.Initialize(kernel, TestIds.StarterIntakeAirHeaterOverrideTest, regKeyPath);
            m_SyncRoot = m_Model.GetSyncRoot();
        }

        private bool IsInjectorComEnabled()
        {
            return m_Model.IsECMConnected;
        }
        /// <summary>
        /// Starts the Starter Intake Air Heater Override Test
        /// </summary>
        public void StartTest()
        {
            // The status is reset before subscribing so that an update arriving from the model
            // during StartTest overwrites it rather than a stale value.
            m_TestStatus = TestStatus.TestNotStarted;
            // Subscribing happens on every start, while StopTest unsubscribes, so start and stop
            // are expected to alternate; two starts in a row would attach the handlers twice.
            SubscribeModelEvents();

            m_Model.StartTest();
            OnStatusChanged(TestStatus.TestRunning);
        }
        /// <summary>
        /// Stops the Starter Intake Air Heater Override Test
        /// </summary>
        public void StopTest()
        {
            try
            {   
                // The lock on the model's sync root keeps the stop and unsubscription from
                // interleaving with model callbacks that use the same root.
                lock (m_SyncRoot)
                {
                    // Set the status to Stopped
                    m_TestStatus = TestStatus.Stopped;

                    // Mask output commands if they weren't already masked from StartTest()
                    m_Model.StopTest();

                    // Unsubscribe the model events so they don't get unexpectedly fired
                    UnsubscribeModelEvents();
                }
            }
            catch (Exception ex)
            {
                m_EventPublisher.Publish(new ErrorOccurredEventArgs(TestError.MethodError));
                m_EventPublisher.Publish(new RunOperationEventArgs(new RunOperationEventError((int)TestErrors.InvalidApplicationState, TestErrorDescriptions.ResetECM)));
            }


        }

       
        /// <summary>
        /// Method to validate radio button selected values
        /// throws exception if id doesn't match
        /// </summary>
        public void RadioButtonClicked(int selectedInput)
        {
            OnOffInputArgument testInput;
            // Radio index 0 maps to Off and 1 to On; any other index throws before the try block,
            // so the caller sees the exception instead of a published error.
            switch (selectedInput)
            {
                case 0:
                    testInput = OnOffInputArgument.Off;
                    
                    break;

                case 1:
                    testInput = OnOffInputArgument.On;
                    
                    break;
               
                default:
                    throw new Exception(TestErrorDescriptions.ErrorMessage);
            }

            try
            {
                // We cache the result here because that is what
                // will be used for updates and resets.        
                m_TestStatus = GetTestStatus(testInput);
                
                // set operation will be performed when the value of the resutl is "Not Current"
                if (m_TestStatus == TestStatus.CommandStatusNotCurrent)
                {
                    // The command is only sent when the ECM reports a different value; Current,
                    // NotSupported and NotAvailable skip the write but still refresh the status.
                    m_Model.SetOperation(testInput);
                }
                
                // Update the status grid
                m_Model.UpdateTestStatus();
            }
            catch (Exception e)
            {
                m_EventPublisher.Publish(new ErrorOccurredEventArgs(TestError.MethodError));
                m_EventPublisher.Publish(new RunOperationEventArgs(new RunOperationEventError((int)ApplicationState.InvalidApplicationState, TestErrorDescriptions.InvalidApplicationState)));
            }
        }


        /// <summary>
        /// UnloadUIPage
        /// UnloadUIPage Disposes the Model 
        /// </summary>
       public  void UnloadUIPage()
        {
            m_Model.Dispose();
        }


        #endregion
        /// <summary>
        /// Errors event handler handles the any event raised from model
        /// </summary>
        /// <param name="o"></param>
        /// <param name="t"></param>
        private void Errors_EventHandler(Object o, ErrorOccurredEventArgs t)
        {
            m_EventPublisher.Publish(t);
            m_Model.UnSubscribeToRefreshStatus();
            m_Model.Dispose();
        }

        /// <summary>
        /// OperationFinished
        /// Runs the operation, 
        /// Displays corresponding error if input not valid
        /// </summary>
        /// <param name="o">takes the object</param>
        /// <param name="t"> takes the reference to the RunOperationEventArgs</param>
        private void OperationFinished(Object o, RunOperationEventArgs t)
        {
            m_EventPublisher.Publish(t);

        }
        /// <summary>
        /// TestStatusUpdated_EventHandler
        /// Updates the TestStaus
        /// </summary>
        /// <param name="o"> takes the object</param>
        /// <param name="t">takes the reference to TestStatusUpdateEventArgs</param>
        private void TestStatusUpdated_EventHandler(Object o, TestStatusUpdatedEventArgs t)
        {
            // Caching the status here keeps m_TestStatus in step with the last status the model
            // reported, not just the last one the presenter set.
            m_TestStatus = t.Status;
            m_EventPublisher.Publish(t);
        }
        /// <summary>
        /// Monitor event handler, Handles the updated monitor event
        /// </summary>
        /// <param name="o">takes the object</param>
        /// <param name="t">takes the reference to MonitorUpdateEventArgs</param>
        private void Monitor_EventHandler(Object o, MonitorUpdatedEventArgs t)
        {
            m_EventPublisher.Publish(t);
        }
        /// <summary>
        /// Event handler Error while monitoring data (CAN DL timeout).
        /// </summary>
        /// <param name="o">takes the object</param>
        /// <param name="t">takes the event args as reference</param>
        private void ErrorMonitoring_EventHandler(Object o, EventArgs t)
        {
            


        }

        /// <summary>
        /// LoadMonitorGridParameters
        /// Load the monitor grid paramters during open of the UI
        /// </summary>
        private void LoadMonitorGridParameters()
        {

            // An empty error description is published first, so a successful load leaves no
            // earlier error text on screen.
            m_EventPublisher.Publish(new RunOperationEventArgs(new RunOperationEventError((int)TestErrors.InvalidApplicationState, "")));
            
            try
            {
                m_MonitorGridDictionary = m_Model.LoadMonitorGridParameters();

                // Each dictionary value is the view column for that parameter; parameters the
                // model cannot describe are skipped and their cells keep their previous content.
                foreach (KeyValuePair<string, int> item in m_MonitorGridDictionary)
                {
                    String displayName = String.Empty;
                    String displayUnits = String.Empty;
                    String[] ids = new String[] { item.Key };
                    if (m_Model.GetParameterInformation(ids, out displayName, out displayUnits))
                    {
                        ParameterDisplayInfo param = new ParameterDisplayInfo(
                            displayName, displayUnits
                            );
                       
                        m_View.MonitoredParameters[item.Value] = param;

                        // The value cell is cleared so no reading shows until the first monitor
                        // update arrives.
                        m_View.DataGridView[(int)TestConstants.MonitorGridRowIndex, item.Value] = "";
                    }
                }

            }
            catch (Exception e)
            {
                m_EventPublisher.Publish(new ErrorOccurredEventArgs(TestError.ParameterLoadError));
                
                m_EventPublisher.Publish(new RunOperationEventArgs(new RunOperationEventError((int)ApplicationState.InvalidApplicationState, TestErrorDescriptions.LoadParameters)));
            }

        }

        /// <summary>
        /// Gets test status based on the chosen input
        /// Status could be Success, Not Current, Not Supported, Not Available
        /// </summary>
        /// <param name="selectedInput">Input selected by the user</param>
        /// <returns>Test Status</returns>
        private TestStatus GetTestStatus(OnOffInputArgument selectedInput)
        {
            // With a shift of 0 the raw input enum is compared directly; for example, On with
            // value 1 matches dataValue 1 and gives CommandStatusCurrent.
            const int inputBitShiftSize = 0x00;
            TestStatus retValue = TestStatus.EnableZeroMode;
            int dataValue = 0;

            // Cache the input in the model
            m_Model.TestInput = selectedInput;

            string result = m_Model.RetrieveTestStatus(out dataValue);

            switch (result)
            {
                case ResultStrings.Success:

                    // We update the status, and don't start the
                    // operation because the inputs are the same
                    if (dataValue == ((int)selectedInput << inputBitShiftSize))
                    {
                        retValue = TestStatus.CommandStatusCurrent;
                    }
                    else // Success, but not the same input
                    {
                        retValue = TestStatus.CommandStatusNotCurrent;
                    }
                    break;
                // NotUsed is treated like a mismatch, so the command is sent.
                case ResultStrings.NotUsed:
                    retValue = TestStatus.CommandStatusNotCurrent;
                    break;
                case ResultStrings.NotSupported:
                    retValue = TestStatus.CommandStatusNotSupported;
                    break;
                // Any result string not listed here, including null, becomes NotAvailable.
                default:
                    retValue = TestStatus.CommandStatusNotAvailable;
                    break;
            }
            return retValue;
        }
        /// <summary>
        /// Do any one-time model subscription needed
        /// </summary>
        private void SubscribeModelEvents()
        {
            m_Model.SubscribeToOperationComplete(this.OperationFinished);
            m_Model.SubscribeToMonitorUpdate(this.Monitor_EventHandler);
            m_Model.SubscribeToStatusUpdate(this.TestStatusUpdated_EventHandler);
          
            m_Model.SubscribeToErrors(this.Errors_EventHandler);
        }

        /// <summary>
        /// Do any one-time model unsubscription needed
        /// </summary>
        private void UnsubscribeModelEvents()
        {
            // This lock is re-entered when called from StopTest, which already holds m_SyncRoot;
            // Monitor locks allow re-entry on the same thread.
            lock (m_SyncRoot)
            {
                m_Model.UnSubscribeToRefreshStatus();
                m_Model.UnSubscribeToOperationComplete();
                m_Model.UnSubscribeToMonitorUpdate();
                m_Model.UnSubscribeToStatusUpdate();
                m_Model.UnSubscribeToErrors();
            }
        }
        private void OnStatusChanged(TestStatus status)
        {
            // The one-argument TestStatusUpdatedEventArgs constructor leaves EnableInput true.
            m_EventPublisher.Publish(new TestStatusUpdatedEventArgs(status));
        }
    }
}
