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
  using Torlalor.JALNOTEC.AFTSCRSystemCleaningTest;
  using MessageBox = System.Windows.Forms.MessageBox;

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
      // Starts with the first aftertreatment selected; StartTest sets isAftiSelected when the
      // second is chosen.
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
      // The texts, the aftertreatments the device supports and the grids with the values read
      // from it.
      view.SetTitle(stringProvider.GetValue(TestStrings.Title));
      view.SetSubtitle(stringProvider.GetValue(TestStrings.Subtitle));
      view.InitializeUI(stringProvider.GetValue(TestStrings.StatusHeader), stringProvider.GetValue(TestStrings.MonitorsHeader),
        stringProvider.GetValue(TestStrings.Aftertreatment1), stringProvider.GetValue(TestStrings.Aftertreatment2));
      view.SetMonitorGridHeader(stringProvider.GetValue(TestStrings.Col1), stringProvider.GetValue(TestStrings.Col2), stringProvider.GetValue(TestStrings.Col3));
      view.SetComboBox(new List<string> { stringProvider.GetValue(TestStrings.Aftertreatment1), stringProvider.GetValue(TestStrings.Aftertreatment2), stringProvider.GetValue(TestStrings.Both) });
      view.setDropDown(model.SupportedAft);
      view.SetMonitorGridRowCount(model.SupportedMonitorParametersList.Count + 1);
      for (int row = 1; row <= model.SupportedMonitorParametersList.Count; row++)
      {
        ParameterDisplayInfo info = model.GetParameterDisplayInfo(model.SupportedMonitorParametersList[row - 1]);
        view.PopulateMonitorGrid(row, info.DisplayName, info.DisplayUnit);
        view.UpdateMonitorGridParameterValue(row, model.GetDisplayValue(model.SupportedMonitorParametersList[row - 1]));
      }
      for (int row = 1; row <= model.AFT1ParameterList.Count; row++)
      {
        ParameterDisplayInfo info = model.GetParameterDisplayInfo(model.AFT1ParameterList[row - 1]);
        view.PopulateAFT1MonitorGrid(row, info.DisplayName, info.DisplayUnit);
        view.UpdateAFT1GridParameterValue(row, model.GetDisplayValue(model.AFT1ParameterList[row - 1]));
      }
      for (int row = 1; row <= model.AFT2ParameterList.Count; row++)
      {
        ParameterDisplayInfo info = model.GetParameterDisplayInfo(model.AFT2ParameterList[row - 1]);
        view.PopulateAFT2MonitorGrid(row, info.DisplayName, info.DisplayUnit);
      }
      view.EnableAft1Grid(model.SupportedAft != SupportedAft.Aft2);
      view.EnableAft2Grid(!model.IsSingleModule || model.SupportedAft == SupportedAft.Aft2);
      view.UpdateStatusArea(stringProvider.GetValue(model.CheckTestStatus()), false);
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
      this._ElapsedTimer.Interval = 1000;
      this._ElapsedTimer.Tick += timer1_Tick;
      this.eventPublisher = new EventPublisher();
      this.stringProvider = (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
      this.stringProvider.StringTable = TestResources.ResourceManager;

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
      // disabled until an aftertreatment is chosen.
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
        // Start stays disabled while the test runs; a refused start enables it again.
        int selectedIndex = view.GetSelectedIndexFromComboBox();
        isAftiSelected = selectedIndex == TestConstants.Aftertreatment2;
        _IsAFT1Stopped = false;
        view.StartBtnEnabled = false;
        if (model.CheckPrecondition(selectedIndex) != TestState.Precondition)
        {
          view.UpdateStatusArea(stringProvider.GetValue(model.TestStatus), false);
          enableStartButton(true);
          return;
        }
        // The handlers are subscribed only when the test runs; otherwise the presenter stays
        // unsubscribed and IsTestRunning unchanged.
        switch (model.StartTest(selectedIndex))
        {
          case TestState.Running:
            this.view.IsTestRunning = true;
            this.view.DisableComboBox(false);
            this.model.ResetStartRemainingTime();
            this.view.SetPopUpDialog(stringProvider.GetValue(TestStrings.Msg3017title), stringProvider.GetValue(TestStrings.Msg3017),
              stringProvider.GetValue(TestStrings.TimeRemaining), TimeSpan.FromSeconds(this.model.StartRemainingTime).ToString());
            eventPublisher.Subscribe(this, EventIDs.ECMTestCompleted, new EventHandler<ErrorOccurredEventArgs>(OnECMTestCompleteCallback));
            eventPublisher.Subscribe(this, EventIDs.ECMRunOperationEvent, new EventHandler<RunOperationEventArgs>(OnRunOperationCallback));
            eventPublisher.Subscribe(this, EventIDs.ECMTestStatusUpdated, new EventHandler<TestStatusUpdatedEventArgs>(OnECMTestStatusUpdatedCallback));
            eventPublisher.Subscribe(this, EventIDs.ECMMonitorUpdated, new EventHandler<MonitorUpdatedEventArgs>(OnECMMonitorUpdatedCallback));
            break;
          default:
            view.UpdateStatusArea(stringProvider.GetValue(TestStrings.ReadOperationFailed), false);
            enableStartButton(true);
            break;
        }
      }
    }

    public void StopTest()
    {
      model.StopTest(view.GetSelectedIndexFromComboBox());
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
      switch (s.Error)
      {
        case RunOperationEventError.ReadOperationFailed:
          // When the monitors can no longer be read, the test is stopped, which stops every
          // monitor of the model.
          view.UpdateStatusArea(stringProvider.GetValue(TestStrings.ReadOperationFailed), _IsAFT1Stopped);
          model.StopTest(view.GetSelectedIndexFromComboBox());
          break;
      }
    }

    /// <summary>
    /// Response to ETestStatus value updates.
    /// </summary>
    private void OnECMTestStatusUpdatedCallback(object o, TestStatusUpdatedEventArgs s)
    {
      int startRemainingTime = 0;
      if (s.IsAFT1Stopped)
        view.updateAft2Statusarea(stringProvider.GetValue(s.Status));
      else
        view.UpdateStatusArea(stringProvider.GetValue(s.Status), s.IsAFT1Stopped);
      switch (s.Status)
      {
        // Pending shows the stop control only while the first aftertreatment has not been stopped.
        case TestStatus._TIS_OPERATION_INITIATED:/**< @brief Test status is Pending */
          _IsTestStopped = false;
          if (s.IsAFT1Stopped == false)
            view.IsStopAFTVisible = true;
          break;
        case TestStatus.TEST_PASS:/**< @brief Test status is Succeeded */
          // With both aftertreatments the first pass stops the first one (the model then starts
          // the second) and sets _IsAFT1Stopped; cleanup happens on the second one's pass.
          if (!_IsAFT1Stopped && view.GetSelectedIndexFromComboBox() == TestConstants.Both)
          {
            model.StopTest(TestConstants.Aftertreatment1);
            _IsAFT1Stopped = true;
            return;
          }
          EndRunningTest();
          view.ClearMonitorGrid();
          view.IsStopAFTVisible = false;
          this.model.ResetStartRemainingTime();
          view.UpdateStartRemainingTime();
          if (isAftiSelected)
            enableStartButton(true);
          this._ElapsedTimer.Enabled = false;
          break;
        case TestStatus.ACTIVE:// /**< @brief Test is running */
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
        case TestStatus.TEST_FAIL: /**< @brief Test status is Failed, This does not stop the test */
          int status = 0;
          // The elapsed time is read from the controller; a failed read skips the cleanup.
          int paramErrStatus = GetParamValue(TestConstants.ElapsedTestTime, false, out startRemainingTime);
          if (_IsTestStopped == false && paramErrStatus == 0)
          {
            this._ElapsedTimer.Enabled = false;
            _IsTestStopped = true;
            EndRunningTest();
            view.ClearMonitorGrid();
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

            // A reading such as "450.5" is taken in whole degrees.
            this.SCRTemparates = (int)sCRTemparates;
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
            // A status delivered as a monitor value is passed to the status handler with the
            // aftertreatment it belongs to.
            this.OnECMTestStatusUpdatedCallback(o, new TestStatusUpdatedEventArgs((TestStatus)Convert.ToInt32(s.Value), s.IsAFT1Stopped));
            break;

          default:
            break;
        }
      }
    }

#if DESORB_BUTTON_LEFT_OUT
    /// <summary>
    /// This reads CleaningUserSelectable and shows the desorb button when the bit allows it.
    /// </summary>
    // The desorb button and the user-selectable notification below belong to a page control
    // (ECMMonitors, BtnDesorbVisible/Enabled, IsUserSelectableBitSet, CNLExceptions) that exists
    // in no part; nothing raises or calls them.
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

#endif

    /// <summary>
    /// Reads a parameter's value from the controller through the model: 0 and the value, or -1
    /// (and -1) when it cannot be read.
    /// </summary>
    private int GetParamValue(string o, bool s, out int u)
    {
      try
      {
        u = (int)Convert.ToDouble(model.GetDisplayValue(o), System.Globalization.CultureInfo.InvariantCulture);
        return 0;
      }
      catch (Exception)
      {
        u = -1;
        return -1;
      }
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
      if (TestStatus.ACTIVE == model.TestStatus)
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
      view.IsStopAFTVisible = this.view.IsTestRunning;
      view.DisableComboBox(true);
      view.CloseWarningPopUpDialog();

      //set Status Strip text
      if ((_IsECMDisconnected == true) && this._ElapsedTimer.Enabled == false)
      {
        this.view.StatusStripText = stringProvider.GetValue(Strings.TestCompletedMessage); ;
        // Write to message log
        Logger.Log(MessageType.Info, stringProvider.GetValue(Strings.TestCompletedMessage));

      }
      else if ((_IsECMDisconnected == false))
      {
        this.view.StatusStripText = stringProvider.GetValue(Strings.BtnStop_Click);
        // Write to message log
        Logger.Log(MessageType.Info, stringProvider.GetValue(Strings.BtnStop_Click));

      }


      else if (this._ElapsedTimer.Enabled == false)
      {
        this.view.StatusStripText = stringProvider.GetValue(Strings.TestCompletedMessage);
        // Write to message log
        Logger.Log(MessageType.Info, stringProvider.GetValue(Strings.TestCompletedMessage));
      }

      else
      {
        this.view.StatusStripText = stringProvider.GetValue(Strings.TestFailedMessage);
        // Write to message log
        Logger.Log(MessageType.Error, stringProvider.GetValue(Strings.TestFailedMessage));

      }

      // unsubscribe from ECM Event
      eventPublisher.Unsubscribe(this, EventIDs.ECMTestCompleted);
      eventPublisher.Unsubscribe(this, EventIDs.ECMRunOperationEvent);
      eventPublisher.Unsubscribe(this, EventIDs.ECMTestStatusUpdated);
      eventPublisher.Unsubscribe(this, EventIDs.ECMMonitorUpdated);

      if (isAftiSelected)
      {
        // The second aftertreatment is stopped only when the model is Stopped. Any other state
        // returns without stopping it.
        if (model.CurrentTestState != TestState.Stopped)
          return;
        model.StopTest(TestConstants.Aftertreatment2);
      }
      else

      {
        switch (model.CurrentTestState)
        {
          case TestState.Stopped:
            model.StopTest(view.GetSelectedIndexFromComboBox());
            break;

          // While monitors are still updating, the test is stopped.
          case TestState.Running:
            this.model.StopTest(view.GetSelectedIndexFromComboBox());
            break;
        }
      }

    }
    #endregion
  }
}
