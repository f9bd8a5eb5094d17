/*
 * The presenter connects the model's events to the view and turns user choices into model calls.
 * SetModel subscribes its handlers to the model's event publisher, Init hands the registry path
 * and kernel to the model and reads parameters from the device, and LoadUIPage creates the view.
 * Choosing a test mode stores a text label on the model, and StartTest turns that label back into
 * a number. SetModel must run before Init, Unload or any event, and the handlers that use the view
 * need LoadUIPage to have run first, since mTestView starts out null.
 */
using Torlalor.JALNOTEC.CNL.Common;
using Torlalor.JALNOTEC.CNL.CSSHelperComponent;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Events;
using Torlalor.JALNOTEC.CNL.Factory;
using Torlalor.JALNOTEC.CNL.Help;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.MessageLogger;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest
{
    public class TestPresenter : ITestPresenter
    {
        private ITestView mTestView = null;
        private ITestModel mTestModel = null;
        private ILocalizedStringProvider mLSP = null;
        private object m_KernelObject;
        private IEventPublisher mEventPublisher = null;
        private IErrorDisplay mErrorDisplay = null;
        private Dictionary<string, int> monitorChangeTracker = new Dictionary<string, int>();

        public TestPresenter()
        {
        }

        public TestPresenter(ITestView testView)
        {
        }
       
        private bool IsTestRunning()
        {
            if (mTestModel.State == TestState.Started)
                return true;
            else
                return false;
        }

        public void SetModel(ITestModel testModel)
        {
            mTestModel = testModel;
            // These handlers stay attached to the model's publisher until Unload removes them.
            mTestModel.EventPublisher.OnMonitorUpdated += new EventHandler<MonitorUpdatedEventArgs>(HandleMonitorUpdate);
            mTestModel.EventPublisher.OnTestStatusChanged += new EventHandler<TestStatusUpdatedEventArgs>(HandleTestStatusUpdate);
            mTestModel.EventPublisher.OnError += new EventHandler<ErrorOccurredEventArgs>(HandleErrorReceived);
            mTestModel.EventPublisher.OnRunComplete += new EventHandler<RunOperationEventArgs>(HandTestComplete);
            mTestModel.EventPublisher.OnTestEnable += new EventHandler<System.EventArgs>(EnableandDisableStartButton);
        }

        public void LoadUIPage()
        {
            mTestView = new TestView(this);
        }

        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
          Logger.LogMessage("Initializing SOVSAT presenter...", MessageType.Information);
           // The registry path is set before the model's Init call.
           mTestModel.SetRegKeyPath(regKeyPath);
            mTestModel.Init(kernel);
            // A value that does not implement IErrorDisplay makes this cast throw
            // InvalidCastException, and a null passes through it.
            mErrorDisplay = (IErrorDisplay)errorDisplayValue;
            m_KernelObject = kernel;
            mTestModel.GetParameterFromDevcie();
        }

        private bool IsKeyOn()
        {
            if (mTestModel.IsKeyOn() == 0)
                return false;
            else
                return true;
        }

        public void StartTest()
        {
              // The label is mapped back to a number: "Manual override" gives 1, "Purge
              // verification" gives 2, and any other text, including the empty label, gives 0. The
              // strings must match the ones GetTestMode writes exactly.
              int TestMode = 0;
              if (mTestModel.TestMode == "Manual override")
                  TestMode = 1;
              if (mTestModel.TestMode == "Purge verification")
                  TestMode = 2;
              mTestModel.StartTest(TestMode);
        }

        public void StopTest()
        {
            mTestModel.StopTest();
        }

        private void ShowTestResultMessageBox()
        {  
        }
        public void Unload()
        {
            // Each new delegate has the same target and method as the one added in SetModel, so
            // they compare equal and the originals are removed. Because removal happens first,
            // events raised during StopTest or Unload no longer reach this presenter.
            mTestModel.EventPublisher.OnMonitorUpdated -= new EventHandler<MonitorUpdatedEventArgs>(HandleMonitorUpdate);
            mTestModel.EventPublisher.OnTestStatusChanged -= new EventHandler<TestStatusUpdatedEventArgs>(HandleTestStatusUpdate);
            mTestModel.EventPublisher.OnError -= new EventHandler<ErrorOccurredEventArgs>(HandleErrorReceived);
            mTestModel.EventPublisher.OnRunComplete -= new EventHandler<RunOperationEventArgs>(HandTestComplete);
            mTestModel.EventPublisher.OnTestEnable -= new EventHandler<System.EventArgs>(EnableandDisableStartButton);
            mTestModel.StopTest();
            mTestModel.Unload();
        }
        private void HandleErrorReceived(object o, ErrorOccurredEventArgs s)
        {
            mErrorDisplay.ShowError(s.Error);
        }
        private void HandTestComplete(object o, RunOperationEventArgs s)
        {
            // The result of the copy picks which localized message key is shown to the user.
            if (mTestModel.CopyFilesFromMachineToDevicePC() == true)
                mTestView.DisplayAlert(mTestModel.GetString("JalnotecDataCopiedToPC"));
            else
                mTestView.DisplayAlert(mTestModel.GetString("JalnotecDataNotCopiedToPC"));
        }
        private void HandleTestStatusUpdate(object o, TestStatusUpdatedEventArgs s)
        {
        }
        private void HandleMonitorUpdate(object o, MonitorUpdatedEventArgs s)
        {
            // The parameter id serves as the localization key, so the view receives the display
            // name and not the raw id.
            mTestView.DisplaySectionMonitorValue(mTestModel.GetString(s.ParameterId), s.Value);
        }

        private void EnableandDisableStartButton(object o, System.EventArgs s)
        {
            if (mTestModel.TestEnable)
            {
                mTestView.EnableStartButton();
            }
            else
            {
               mTestView.DisableStartButton();
               // When the device withdraws test enable, the chosen mode is cleared, so StartTest
               // would send 0 until the user picks a mode again.
               mTestModel.TestMode = "";
            }
        }
      
        public void GetTestMode(int TestMode)
        {
            // A value of 0 disables start and clears the label, while 1 and 2 enable start and set
            // the matching label. Any other value leaves both the button and the label unchanged.
            if (TestMode == 0)
            {
                mTestView.DisableStartButton();
                mTestModel.TestMode = "";
            }
            else if (TestMode == 1)
            {
                mTestView.EnableStartButton();
                mTestModel.TestMode = "Manual override";
            }
            else if (TestMode == 2)
            {
                mTestView.EnableStartButton();
                mTestModel.TestMode = "Purge verification";
            }           
        }
        public void EnableStartButton()
        {
            mTestView.EnableStartButton();
        }
        public void DisableStartButton()
        {
            mTestView.DisableStartButton();
        }
        private void InitializeParameterZeroOutTable()
        {
            // Each of the three status rows gets an empty value, which blanks out its previous
            // reading.
            mTestView.DisplaySectionMonitorValue(mTestModel.GetString("TestStatusParameter"), "");
            mTestView.DisplaySectionMonitorValue(mTestModel.GetString("OverallStatusParameter"), "");
            mTestView.DisplaySectionMonitorValue(mTestModel.GetString("ShuntDetectedParameter"), "");
        }
        private void ClearAnnunciatorMessageList()
        {
        }
        private int GetNoOfRowsExceptInfoRows(string stringBuilder)
        {
            return 0;
        }
    }
}
