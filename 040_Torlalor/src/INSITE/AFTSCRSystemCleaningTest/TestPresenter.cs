namespace Torlalor.INSITE.AFTSCRSystemCleaningTest
{
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using EventIDs = Torlalor.INSITE.CNL.Common.EventIDs;
  using Torlalor.INSITE.CNL.Localization;
  using Torlalor.INSITE.CNL.Events;
  using Torlalor.INSITE.CNL.Errors;
  using Torlalor.INSITE.CNL.Factory;
  using Torlalor.INSITE.MessageLogger;
  using ECMTESTAPILib;
  using Torlalor.INSITE.Kernel.ECMServicesAPI;

  /// <summary>
  /// Presenter for the cleaning test: it starts and stops the test through the model, subscribes to
  /// the controller events while a test runs, and pushes readings and status into the view.
  /// </summary>
  public class TestPresenter : ITestPresenter
  {
    #region Fields and Objects

    private ITestView view;
    private ITestModel model;
    private ILocalizedStringProvider stringProvider;
    private object parentKernel;
    private IEventPublisher eventPublisher;
    private IErrorDisplay errorDisplay;
    private Dictionary<string, int> monitorIds;
    private bool testSuccess;
    public Timer _ElapsedTimer;
    private int _ElapsedTime;
    private bool _IsTestStopped;
    private bool _IsMsgBoxShown;
    private bool _IsECMDisconnected;
    private int SCRTemparates;
    private int TargetSCRTemparates;
    private bool _IsAFT1Stopped;
    private bool isAftiSelected;

    #endregion

    #region Public Properties

    public bool IsSingleModule { get; set; }

    #endregion
    #region Constructors

    public TestPresenter()
    {
    }

    public TestPresenter(ITestView testView)
    {
      // Starts with the first aftertreatment selected, so LoadUIPage opens the Hot layout until
      // isAftiSelected is set.
      isAftiSelected = false;
      this.view = testView;
    }
    #endregion

    private bool IsMultiECMSupported()
    {
      bool support = true;

      return support;
    }

    #region ITestPresenter Members

    public void SetModel(ITestModel testModel)
    {
      this.model = testModel;
    }

    public void LoadUIPage()
    {
      // The first argument picks the aftertreatment layout and the second passes the state of the
      // checkbox for the other one.
      view.Initialize(isAftiSelected ? SupportedAft.Cool : SupportedAft.Hot, isAftiSelected ? view.cbSupportedAftHot.Checked : view.cbSupportedAftCool.Checked);
    }

    public void enableStartButton(bool value)
    {
      this.view.EnableStartButton(value);
    }


    /// <summary>
    /// Init must run after SetModel, because it calls model.InitModel. A null error display throws
    /// ArgumentNullException, any other type throws ArgumentException, and a kernel that is not an
    /// ApplicationKernel throws ArgumentException.
    /// </summary>
    public void Init(string regKeyPath, object errorDisplayValue, object kernel)
    {
      // The timer is created before the argument checks, so it exists even when Init throws.
      this._ElapsedTimer = new Timer();

      if (errorDisplayValue == null)
      {
        throw new ArgumentNullException("Init value can not be null : Torlalor.INSITE.CNL.Errors.IErrorDisplay errorDisplay");
      }
      if (errorDisplayValue is IErrorDisplay)
      {
        this.errorDisplay = (IErrorDisplay)errorDisplayValue;
      }
      else
      {
        throw new ArgumentException("Init value must be of type : Torlalor.INSITE.CNL.Errors.IErrorDisplay errorDisplay");
      }

      if (kernel is ApplicationKernel)
      {
        this.parentKernel = (ApplicationKernel)kernel;
      }
      else
      {
        throw new ArgumentException("Init() : Invalid Argument: " + kernel, "kernel");
      }

      model.InitModel();

      // The cleaning method shows Medium until the controller reports one, and Start stays
      // disabled until something enables it.
      view.SetValue(TestConstants.CleaningMethod, SupportedCleaningMethod.Medium.ToString());

      enableStartButton(false);
    }
    #endregion

    public void StartTest()
    {
      // don't allow the user to start the test if not connected to a device
      if ((this.parentKernel as ApplicationKernel).InformationHub.IsDeviceConnected == false)
      {
        MessageBox.Show(stringProvider.GetValue(Strings.StartTestMessage), stringProvider.GetValue(Strings.StartTestTitle));
      }
      else
      {
        // Only the Start button for the current aftertreatment is disabled. It stays disabled even
        // when RunDiagnosticTest returns an error.
        if (isAftiSelected)
        {
          view.btnStartAFT2.Enabled = false;
        }
        else
        {
          view.btnStartAFT1.Enabled = false;
        }
        // The handlers are subscribed only on NoError. Every other TestError leaves the presenter
        // unsubscribed and IsTestRunning unchanged.
        switch (model.RunDiagnosticTest())
        {
          case TestError.NoError:
            this.view.IsTestRunning = true;
            eventPublisher.Subscribe(this, EventIDs.ECMTestCompleted, new EventHandler<ErrorOccurredEventArgs>(OnECMTestCompleteCallback));
            eventPublisher.Subscribe(this, EventIDs.ECMRunOperationEvent, new EventHandler<RunOperationEventArgs>(OnRunOperationCallback));
            eventPublisher.Subscribe(this, EventIDs.ECMTestStatusUpdated, new EventHandler<TestStatusUpdatedEventArgs>(OnECMTestStatusUpdatedCallback));
            eventPublisher.Subscribe(this, EventIDs.ECMMonitorUpdated, new EventHandler<MonitorUpdatedEventArgs>(OnECMMonitorUpdatedCallback));
            break;
        }
      }
    }

    public void StopTest()
    {
      model.StopTest();
    }

    public void Unload()
    {
      eventPublisher.Unsubscribe(this, EventIDs.ECMTestCompleted);
      eventPublisher.Unsubscribe(this, EventIDs.ECMRunOperationEvent);
      eventPublisher.Unsubscribe(this, EventIDs.ECMTestStatusUpdated);
      eventPublisher.Unsubscribe(this, EventIDs.ECMMonitorUpdated);
    }

    #region Private Members

    /// <summary>
    /// Runs when the controller reports that the test has ended. After a disconnect, the message
    /// box is shown only once per presenter, because _IsMsgBoxShown is never cleared.
    /// </summary>
    private void OnECMTestCompleteCallback(object o, ErrorOccurredEventArgs s)
    {
      EndRunningTest();
      this._ElapsedTimer.Enabled = false;
      if (_IsECMDisconnected == false)
      {
        _IsTestStopped = false;
      }
      else
      {
        if (_IsMsgBoxShown == false)
          MessageBox.Show(stringProvider.GetValue(Strings.NoDeviceMessage), stringProvider.GetValue(Strings.TestFailure), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        _IsMsgBoxShown = true;
        this._ElapsedTimer.Enabled = false;
        _IsECMDisconnected = false;
      }

      this.view.IsTestRunning = false;
      this.model.ResetStartRemainingTime();
      this.view.UpdateStartRemainingTime();

      // Unsubscribing here stops later events from a finished test from reaching the presenter.
      this.Unload();
    }

    private void OnRunOperationCallback(object o, RunOperationEventArgs s)
    {
      switch (s.Error.Type)
      {
        case RunOperationEventError.ErrorType.OperationIDNoLongerExists:
          // On OperationIDNoLongerExists, every monitor in the view's control group is stopped,
          // because the operation they report on is gone.
          ITestView testView = view as ITestView;
          foreach (CMonitors monitor in (testView.BindingSource1.Parent).ECMControlGroup1.Monitors)
          {
            if (monitor != null)
            {
              monitor.Stop();
            }
          }
          break;
      }
    }

    /// <summary>
    /// Response to ETestStatus value updates.
    /// </summary>
    private void OnECMTestStatusUpdatedCallback(object o, TestStatusUpdatedEventArgs s)
    {
      int startRemainingTime = 0;
      switch (s.Status)
      {
        // Pending shows the stop control only while the first aftertreatment has not been stopped.
        case TestStatus.Pending:/**< @brief Test status is Pending */
          _IsTestStopped = false;
          if (s.IsAFT1Stopped == false)
            view.IsStopAFTVisible = true;
          break;
        case TestStatus.Succeeded:/**< @brief Test status is Succeeded */
          // The first Succeeded only stops the first aftertreatment and sets _IsAFT1Stopped.
          // Cleanup happens on the next Succeeded, so each run needs two Succeeded reports.
          if (!_IsAFT1Stopped)
          {
            model.StopTest();
            _IsAFT1Stopped = true;
            return;
          }
          EndRunningTest();
          view.ClearMonitorGrid();
          view.CAFT2LSCRID.Clear();
          view.IsStopAFTVisible = false;
          this.model.ResetStartRemainingTime();
          view.UpdateStartRemainingTime();
          if (isAftiSelected)
            enableStartButton(true);
          this._ElapsedTimer.Enabled = false;
          break;
        case TestStatus.Running:// /**< @brief Test is running */
          _IsTestStopped = false;

          // With the second aftertreatment selected, timing starts only within ±5 of the target
          // temperature. For example, a target of 500 accepts readings from 495 to 505.
          if (!isAftiSelected || (this.SCRTemparates >= (this.TargetSCRTemparates - 5) && this.SCRTemparates <= (this.TargetSCRTemparates + 5)))
          {
            if (this._ElapsedTimer.Enabled == false)
              this._ElapsedTimer.Start();
            this._ElapsedTimer.Enabled = true;
            view.IsStopAFTVisible = true;
            enableStartButton(false);
          }
          break;
        case TestStatus.Failed: /**< @brief Test status is Failed, This does not stop the test */
          int status = 0;
          // GetParamValue always returns -1, so paramErrStatus is never 0 and this branch never
          // runs. Only the Unload below takes effect.
          int paramErrStatus = GetParamValue(TestConstants.ElapsedTestTime, false, out startRemainingTime);
          if (_IsTestStopped == false && paramErrStatus == 0)
          {
            this._ElapsedTimer.Enabled = false;
            _IsTestStopped = true;
            EndRunningTest();
            view.ClearMonitorGrid();
            view.CAFT2LSCRID.Clear();
            view.IsStopAFTVisible = false;

            if (status == 0 && startRemainingTime != this.model.MinimumTestTime)
              MessageBox.Show(stringProvider.GetValue(Strings.TestFailedMessage) + Environment.NewLine + stringProvider.GetValue(Strings.ElapsedTimeMessage)
                + ": " + startRemainingTime + "seconds" + Environment.NewLine + stringProvider.GetValue(Strings.MinimumTimeMessage) + ": " + this.model.MinimumTestTime + "seconds",
                stringProvider.GetValue(Strings.TestFailure), MessageBoxButtons.OK, MessageBoxIcon.Hand);

            this.view.IsIntakeRequired = false;
            this.view.IsSCRRequired = false;
            this.view.IsCummulativeHCRequired = false;
            this.view.IsElapsedTimeRequired = false;
            this.model.ResetStartRemainingTime();
            this.view.UpdateStartRemainingTime();
          }

          // Unload runs on every Failed report, even when the cleanup above is skipped.
          this.Unload();
          break;
      }
    }

    private void OnECMMonitorUpdatedCallback(object o, MonitorUpdatedEventArgs s)
    {
      {
        switch (s.ParameterId)
        {
          case TestConstants.AftertreatmentSCRIntakeTemperature:
            double sCRTemparates = Convert.ToDouble(s.Value);
            double temparature;
            double newSCRTemparatures;

            // Convert.ToInt32 throws FormatException on a non-integer reading such as "450.5". The
            // double conversion above accepts it.
            this.SCRTemparates = Convert.ToInt32(s.Value);
            view.SetIntakeValue(s.IsAFT1Stopped, TestConstants.AftertreatmentSCRIntakeTemperature, s.Value);
            // The range bounds use integer arithmetic and truncate. For a target of 500, the lower
            // bound is 430 and the upper bound is 565.
            this.model.SCRTempRange1 = (this.model.TargetAftertreatmentSCRIntakeTemperature * 86 / 100);
            this.model.SCRTempRange2 = (this.model.TargetAftertreatmentSCRIntakeTemperature * 113 / 100);            
            // TemparatureRange1Count holds the last in-range reading, so a repeated reading does
            // not trigger the range logic again.
            if (this.SCRTemparates != this.model.TemparatureRange1Count)
            {
              if (this.SCRTemparates >= (this.model.TargetAftertreatmentSCRIntakeTemperature - this.model.SCRTempRange1) && this.SCRTemparates <= (this.model.TargetAftertreatmentSCRIntakeTemperature + this.model.SCRTempRange2))
              {
                this.model.TemparatureRange1Count = this.SCRTemparates;
                this.model.ResetSCRTempRange1();
                view.IsSCRParamUploaded = true;
                view.IsTemperatureVisible = true;
              }
              else
              {
                double SCRTemperatesPercentage = (this.SCRTemparates * 92.0 / (double)this.TargetSCRTemparates);
                temparature = (double)(this.SCRTemparates * 92) / (double)this.TargetSCRTemparates;
                newSCRTemparatures = (double)this.TargetSCRTemparates * (temparature / 92.0);
                this.model.SCRTempRange1 = ((int)newSCRTemparatures - ((int)newSCRTemparatures * this.model.TargetAftertreatmentSCRIntakeTemperature / 100));
                // Because of operator precedence this is Target*106 + 9, since 966/100 is the
                // integer 9. A target of 500 gives 53009.
                this.model.SCRTempRange2 = this.TargetSCRTemparates * 106 + 966 / 100;
              }
            }
            break;

          case TestConstants.EngineSpeed:
            view.SetValue(DisplayNames.EngineSpeed, TestConstants.EngineSpeed, s.Value);
            break;

          case TestConstants.TargetAftertreatmentSCRIntakeTemperature:
            this.TargetSCRTemparates = Convert.ToInt32(s.Value);
            view.SetIntakeValue(s.IsAFT1Stopped, TestConstants.TargetAftertreatmentSCRIntakeTemperature, s.Value);
            break;

          case TestConstants.CleaningMethod:
            // Enum.Parse throws ArgumentException when the value matches no
            // SupportedCleaningMethod name or number.
            model.CleaningMethod = (SupportedCleaningMethod)Enum.Parse(typeof(SupportedCleaningMethod), s.Value);


            // The controller's method is shown under a display label: Medium as Desorb, High as
            // Decoke, and Low as Soot Cleaning.
            if (model.CleaningMethod == SupportedCleaningMethod.Medium)
              view.SetValue(DisplayNames.CleaningMethod, TestConstants.CleaningMethod, "Desorb");
            else if (model.CleaningMethod == SupportedCleaningMethod.High)
              view.SetValue(DisplayNames.CleaningMethod, TestConstants.CleaningMethod, "Decoke");
            else if (model.CleaningMethod == SupportedCleaningMethod.Low)
              view.SetValue(DisplayNames.CleaningMethod, TestConstants.CleaningMethod, "Soot Cleaning");
            if (isAftiSelected)
              this._ElapsedTimer.Enabled = false;
            break;

          case TestConstants.EngineState:
            view.SetValue(DisplayNames.EngineState, TestConstants.EngineState, s.Value);
            break;

          case TestConstants.ElapsedTestTime:

            // Remaining time is the minimum time minus the elapsed time. With a minimum of 1800
            // and an elapsed time of 600, it shows 1200. The value goes negative once the elapsed
            // time passes the minimum.
            int time = Convert.ToInt32(s.Value);
            string cleaningType;
            this.model.ResetCleaningTime(this.model.CleaningMethod);
            if (time >= 0 && time < model.MinimumTestTime)
            {
              if (this._ElapsedTimer.Enabled == false && (!isAftiSelected || (isAftiSelected && model.TemparatureRange1Count == 0 && !this.view.IsElapsedTimeRequired)))
                this._ElapsedTimer.Start();
              cleaningType = DisplayNames.Timer;
            }
            else
            {
              // Each report at or beyond the minimum time lowers NetTimerValue by one.
              model.NetTimerValue = model.NetTimerValue + (-1);
              cleaningType = DisplayNames.Timer;
            }
            // The timer is enabled on every elapsed-time report, even when the guarded Start above
            // was skipped.
            this._ElapsedTimer.Enabled = true;
            this.model.StartRemainingTime = this.model.MinimumTestTime - time;
            this.view.UpdateStartRemainingTime();
            view.SetValue(cleaningType, TestConstants.ElapsedTestTime, s.Value);
            view.IsOutputPageUploaded = true;
            break;

          case TestConstants.MinimumTestTime:
            view.SetValue(DisplayNames.MinimumTimer, TestConstants.MinimumTestTime, s.Value);
            break;

          case TestConstants.TestStatus:
            // A status delivered as a monitor value is passed to the status handler with
            // IsAFT1Stopped set to false.
            this.OnECMTestStatusUpdatedCallback(o, new TestStatusUpdatedEventArgs((TestStatus)Convert.ToInt32(s.Value), false));
            break;

          default:
            break;
        }
      }
    }

    /// <summary>
    /// This reads CleaningUserSelectable, but GetParamValue always returns -1, so only the error
    /// text is set.
    /// </summary>
    void _pECMControl_UserSelectableChanged(object obj, System.EventArgs e)
    {
      if (isAftiSelected)
      {
        int paramValue;
        int paramError = GetParamValue(TestConstants.CleaningUserSelectable, false, out paramValue);

        if (paramError == (int)CNLExceptions.NoError)
          view.BtnDesorbVisible = (model.IsUserSelectableBitSet == 0);
        else
          view.StatusStripText = "Error occured:" + paramError;

        if (view.BtnDesorbVisible == true)
        {
          OnMonitorBtnDesorbClick();
        }
      }
    }

    private void OnMonitorBtnDesorbClick()
    {
      ECMMonitors.Init();

      if (isAftiSelected)
      {
        int paramValue;
        int paramError = GetParamValue(TestConstants.CleaningEnable, false, out paramValue);

        if (paramError == (int)CNLExceptions.NoError)
          this.view.BtnDesorbEnabled = (SupportedCleaningMethod)Enum.Parse(typeof(SupportedCleaningMethod), this.model.CleaningMethod.ToString()) != SupportedCleaningMethod.Medium;

        else
          this.view.StatusStripText = "Error occured:" + paramError;
      }
    }

    /// <summary>
    /// Placeholder that always returns -1 and sets u to -1, so callers always take their error
    /// path.
    /// </summary>
    private int GetParamValue(string o, bool s, out int u)
    {
      u = -1;
      return -1;
    }
    private void UnsubScribed()
    {
      eventPublisher.Unsubscribe(this, EventIDs.ECMTestCompleted);
      eventPublisher.Unsubscribe(this, EventIDs.ECMRunOperationEvent);
      eventPublisher.Unsubscribe(this, EventIDs.ECMTestStatusUpdated);
      eventPublisher.Unsubscribe(this, EventIDs.ECMMonitorUpdated);
    }
    private void timer1_Tick(object sender, EventArgs e)
    {
      // The countdown drops by one per tick, and only while the model reports Running.
      if (TestStatus.Running == model.ETestStatus)
      {
        this.model.StartRemainingTime -= 1;
        this.view.UpdateStartRemainingTime();
      }
    }

    /// <summary>
    /// Updates the status strip from the disconnect and timer flags, unsubscribes every controller
    /// event, and then stops the test according to the model's TestState.
    /// </summary>
    private void EndRunningTest()
    {
      //set button status
      if (isAftiSelected)
      {
        this.view.StartBtnEnabled = true;
      }
      
      //reset IsRunning variable
      this.view.IsTestRunning = false;
      // IsTestRunning was set to false on the line above, so the stop control is always made
      // visible here.
      view.IsStopAFTVisible = !this.view.IsTestRunning;

      //set Status Strip text
      if ((_IsECMDisconnected == true) && this._ElapsedTimer.Enabled == false)
      {
        this.view.StatusStripText = stringProvider.GetValue(Strings.TestCompletedMessage); ;
        // Write to message log
        MessageLogger.MessageLogWriteLine(MessageType.Information, stringProvider.GetValue(Strings.TestCompletedMessage));

      }
      else if ((_IsECMDisconnected == false))
      {
        this.view.StatusStripText = stringProvider.GetValue(Strings.BtnStop_Click);
        // Write to message log
        MessageLogger.MessageLogWriteLine(MessageType.Information, stringProvider.GetValue(Strings.BtnStop_Click));

      }


      else if (this._ElapsedTimer.Enabled == false)
      {
        this.view.StatusStripText = stringProvider.GetValue(Strings.TestCompletedMessage);
        // Write to message log
        MessageLogger.MessageLogWriteLine(MessageType.Information, stringProvider.GetValue(Strings.TestCompletedMessage));
      }

      else
      {
        this.view.StatusStripText = stringProvider.GetValue(Strings.TestFailedMessage);
        // Write to message log
        MessageLogger.MessageLogWriteLine(MessageType.Error, stringProvider.GetValue(Strings.TestFailedMessage));

      }

      // unsubscribe from ECM Event
      eventPublisher.Unsubscribe(this, EventIDs.ECMTestCompleted);
      eventPublisher.Unsubscribe(this, EventIDs.ECMRunOperationEvent);
      eventPublisher.Unsubscribe(this, EventIDs.ECMTestStatusUpdated);
      eventPublisher.Unsubscribe(this, EventIDs.ECMMonitorUpdated);

      if (isAftiSelected)
      {
        // The second aftertreatment is stopped only when the model is NOT_RUNNING. Any other state
        // returns without stopping it.
        if (model.TestState != TestState.NOT_RUNNING)
          return;
        model.StopTest();
        view.AddMonitors("16827709");
      }
      else

      {
        switch (model.TestState)
        {
          case TestState.NOT_RUNNING:
            model.StopTest();
            view.AddMonitors("16827709");
            break;

          // While monitors are still updating, the test is stopped but no monitors are re-added.
          case TestState.RUNNING_UPDATE_MONITORS:
            this.model.StopTest();
            break;
        }
      }

    }
    #endregion
  }
}
