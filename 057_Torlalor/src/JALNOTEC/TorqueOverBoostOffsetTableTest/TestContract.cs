#region Source File: 'ITestModel.cs'
namespace Torlalor.JALNOTEC.TorqueOverBoostOffsetTableTest
{
   using System;
   using System.Collections.Generic;
   using Torlalor.JALNOTEC.CNL.Errors;
   using Torlalor.JALNOTEC.CNL.SpecialFeatures.ParameterHelper;
   using Torlalor.JALNOTEC.Kernel.ECMServicesAPI;

   /// <summary>
   /// Provides data and operations to the Test Presenter.
   /// </summary>
   public interface ITestModel
   {
      #region Events

      /// <summary>
      /// Occurs when test status is updated.
      /// </summary>
      event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

      /// <summary>
      /// Occurs when an error (not connection) occurs while running test.
      /// This should be reserved for internal errors only.  Resolvable issues
      /// that possibly can occur during normal processing such as an ECM not
      /// having a parameter are handled via the ReadAllGroup event. A single
      /// concern that an occurrence occurred while running test that the Test 
      /// View should be informed.
      /// </summary>
      event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

      /// <summary>
      ///Handled the RunOperation Errors
      /// </summary>
      event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

      /// <summary>
      /// Occurs when a monitor value is updated.
      /// </summary>
      event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

      /// <summary>
      /// Occurs when a test has completed stopping.
      /// </summary>
      event EventHandler TestStopped;

      #endregion Events

      #region Methods

      /// <summary>
      /// Handles the action of starting the test.
      /// </summary>
      /// <returns>Returns state</returns>
      TestState StartTest();

      /// <summary>
      /// Handles the action of stopping of the test.
      /// </summary>
      /// <returns>Returns state</returns>
      TestState StopTest();
      
      /// <summary>
      /// To get ParameterDisplayInfo  
      /// </summary>
      /// <param name="parameterId"></param>
      /// <returns></returns>
      ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

      /// <summary>
      /// To get the monitor values
      /// </summary>
      /// <param name="tokenId">The open ADF token id</param>
      /// <returns>Returns the value</returns>
      string GetDisplayValue(string tokenId);
      /// <summary>
      /// Returns the current engine speed as an int.
      /// </summary>
      int GetEngineSpeed();
      /// <summary>
      /// Returns the AN_MNPEN value as an int. The View's OnAN_MNPENDisabled is the hook for
      /// disabling the UI.
      /// </summary>
      int GetAN_MNPENvalue();
      /// <summary>
      /// Reads C_AFMNLD as an int.
      /// </summary>
      int Get_C_AFMNLD_value();
      /// <summary>
      /// Writes C_AFMNLD. The value is passed as a string, while the getter returns an int.
      /// </summary>
      void set_C_AFMNLD_value(string val);
      #endregion Methods

      #region Properties

      /// <summary>
      /// Each list holds the parameter IDs that the connected ECM supports for its section.
      /// </summary>
      List<string> SupportedMonitorParametersList { get; }
      List<string> SupportedAdjustableParametersList { get; }
      List<string> SupportedIntakeManifoldParametersList { get; }

      List<string> SupportedSupplyGasParametersList { get; }

      /// <summary>
      /// The parameter IDs behind the cells of the torque-over-boost offset table.
      /// </summary>
      List<string> SupportedTorqueOverBoostOffsetParametersList { get; }

      /// <summary>
      /// The status shown in the status area. Setters raise TestStatusUpdated.
      /// </summary>
      TestStatus TestStatus { get; set; }

      /// <summary>
      /// Changed by StartTest and StopTest, which also return the new state.
      /// </summary>
      TestState CurrentTestState { get; set; }
      #endregion Properties

      /// <summary>
      /// Returns whether the write was accepted. The limit out parameter always has to be assigned
      /// by implementations. When ValueIsRaw is false, desiredValue is given in display form.
      /// </summary>
      bool SetParameterValue(int parameterId, string desiredValue, out int limit, bool ValueIsRaw = false);

      void KeySwitchOnOff();

      /// <summary>
      /// Holds the C_AFMNLD value that was read before editing, so it can be put back later.
      /// </summary>
      int CAFMNLD_OriginalValue { get;  set; }
      /// <summary>
      /// Copies the values held in RAM into permanent storage.
      /// </summary>
      void issueCopyRAMToEECommand();
      /// <summary>
      /// Returns the value of the test enable parameter as an int.
      /// </summary>
      int getTestEnableParmValue();

      //set ECM to RAM 
      void setRAMMode(bool runFromRAM);

      //set ECM to EEPROM 
      void setDefaultMode();
      /// <summary>
      /// Writes back every value held in the given group.
      /// </summary>
      void RestoreAllOriginalValues(IParameterValueGroup igroup);
      /// <summary>
      /// Reads the torque-over-boost offset parameters as one group.
      /// </summary>
      IGroup ReadAllTorqueParams();
      /// <summary>
      /// Reads the intake manifold parameters as one group.
      /// </summary>
      IGroup ReadAllIntakeManifoldParms();
      /// <summary>
      /// Reads the supply gas parameters as one group.
      /// </summary>
      IGroup ReadAllSGMPParms();
      /// <summary>
      /// Reads the adjustable parameters as one group.
      /// </summary>
      IGroup ReadAllAdjusatableParms();
      /// <summary>
      /// Reports whether the connection goes to a simulator rather than an ECM.
      /// </summary>
      bool IsSimulatorConnection();
      bool IsConnectionActive();
      /// <summary>
      /// Reports whether the conditions for saving are met. Check it before
      /// issueCopyRAMToEECommand.
      /// </summary>
      bool CheckPreSaveCondition();

      /// <summary>
      /// Sets the engine speed from a string value.
      /// </summary>
      void SetEngineSpeed(string val);

      /// <summary>
      /// To get AN_MNPmaxLimit
      /// </summary>
      /// <returns> returns AN_MNPmaxLimit max value</returns>      
      string GetMaxIntakeParmMaxmLimit();

      /// <summary>
      /// Method to read AF_MNLD parmeter value.
      /// </summary>
      /// <returns> returns AF_MNLD parmeter value.</returns> 
      string GetMaxSupplyGasParmLimit();
   }
}
#endregion


#region Source File: 'ITestPresenter.cs'
namespace Torlalor.JALNOTEC.TorqueOverBoostOffsetTableTest
{
   /// <summary>
   /// Controls the View.
   /// This is a Mediator between the Model and View.
   /// </summary>
   public interface ITestPresenter
   {
      /// <summary>
      /// Raised from the View's OnStartTest event.
      /// </summary>
      void StartTest();
      /// <summary>
      /// Raised from the View's OnStopTest event.
      /// </summary>
      void StopTest();
      /// <summary>
      /// Called from the View's Initialize event. Call it before LoadUIPage.
      /// </summary>
      void Init(string regKeyPath, object errorDisplayValue, object kernel);
      /// <summary>
      /// Fills the grids. It needs the model from SetModel to be set first.
      /// </summary>
      void LoadUIPage();
      void SetModel(ITestModel testModel);
      /// <summary>
      /// Called when the page is unloaded, matching LoadUIPage.
      /// </summary>
      void Unload();

      /// <summary>
      /// The row and col values are cell positions in the torque-over-boost offset table grid.
      /// </summary>
      string GetTorqueOverBoostOriginalValue(int row, int col);

      /// <summary>
      /// Returns the value for the cell at the same row and col as GetTorqueOverBoostOriginalValue.
      /// </summary>
      string GetTorqueOverBoostCurrentValue(int row, int col);
      /// <summary>
      /// Writes the value to the parameter behind the given table cell.
      /// </summary>
      void WriteParameter(int row, int col, string value);

      /// <summary>
      /// Maps a table cell to its parameter ID.
      /// </summary>
      string GetTorqueOverBoostParameterId(int row, int col);

      /// <summary>
      /// The row value is a row position in the adjustable parameter grid.
      /// </summary>
      string GetAdjParameterId(int row);

      string GetAdjParmOriginalValue(int row);

      string GetAdjParmChangedValue(int row);

      /// <summary>
      /// Writes the value to the adjustable parameter in the given row.
      /// </summary>
      void WriteAdjustableParm(int row, string value);

      /// <summary>
      /// Handles the View's torqueOverBoostButton_Click event.
      /// </summary>
      void OnTorqueOverBoostButtonClicked();

      string GetParameterName(int parameterId);

      /// <summary>
      /// Passes through the model's AN_MNPEN value.
      /// </summary>
      int getAN_MNPENVAlue();
      /// <summary>
      /// Restores the values that were read when the test began.
      /// </summary>
      void OnRestoreAllOriginalValuesBtnClick();

      /// <summary>
      /// Reports whether the connected ECM supports this test.
      /// </summary>
      bool isTestSupported();
      /// <summary>
      /// Sets whether the start button is enabled.
      /// </summary>
      void setStartButtonEnableState(bool state);

      /// <summary>
      /// Set once initialization has finished.
      /// </summary>
      bool _InitaializationCompleted { get; set; }
    }
}
#endregion


#region Source File: 'ITestView.cs'
namespace Torlalor.JALNOTEC.TorqueOverBoostOffsetTableTest
{
   using System;
   using Torlalor.JALNOTEC.CNL.Errors;

   /// <summary>
   /// Represents the view that is displayed in the test tab.
   /// </summary>
   public interface ITestView
   {
      #region Events

      /// <summary>
      /// Occurs each instance the presenter needs to check if the application can exit.
      /// </summary>
      event Func<bool> CanExitRequested;

      /// <summary>
      /// Occurs each instance the presenter needs to check if the Test is currently active.
      /// </summary>
      event Func<bool> TestActiveRequested;

      /// <summary>
      /// The View raises this event and the Presenter handles it by calling StartTest.
      /// </summary>
      event Action OnStartTest;

      /// <summary>
      /// The View raises this event and the Presenter handles it by calling StopTest.
      /// </summary>
      event Action OnStopTest;

      /// <summary>
      /// The View raises this event and the Presenter handles it by calling LoadUIPage.
      /// </summary>
      event Action LoadUIPage;

      /// <summary>
      /// The View raises this event and the Presenter handles it by calling Unload.
      /// </summary>
      event Action UnloadUIPage;

      /// <summary>
      /// Passes the model to the Presenter's SetModel.
      /// </summary>
      event Action<ITestModel> SetModel;

      /// <summary>
      /// The arguments are the registry key path, the error display and the kernel, in that order,
      /// matching ITestPresenter.Init.
      /// </summary>
      event Action<string, IErrorDisplay, object> Initialize;

      /// <summary>
      /// Handled by OnTorqueOverBoostButtonClicked.
      /// </summary>
      event Action torqueOverBoostButton_Click;

      #endregion Events

      #region Methods
      /// <summary>
      /// Disables all the gui elements when the AN_MNPEN is disabled 
      /// </summary>
      void OnAN_MNPENDisabled();

      /// <summary>
      /// This method is handles the ok button click event of the Stop Dialog message box when ToolLock enabled
      /// </summary>
      void OnStopConfirm();

      /// <summary>
      /// Updates the status area to indicate what is occurring in the test.
      /// </summary>
      /// <param name="status">The current status.</param>
      void UpdateStatusArea(string status);

      /// <summary>
      /// Applies the UI strings.
      /// </summary>
      /// <param name="statusHeader">Status area's displayable string</param>
      /// <param name="monitorsHeader">Monitors' displayable string</param>
      /// <param name="adjustableParametersHeader">Adjustable parameters' display string</param>
      /// <param name="originalValueLabelText">Original Value's displayable string</param>
      /// <param name="currentValueLabelText">Current Value's displayable string</param>
      /// <param name="applyButtonText">Button's displayable string</param>
      void InitializeUI(string statusHeader, string monitorsHeader, string adjustableParametersHeader,
                        string originalValueLabelText, string currentValueLabelText, string newValueLabelText,
                        string applyButtonText, string torqueOverBoostButtonText, string restoreOriginalValuesButtonText, string coarseLabelText,
                        string fineLabelText, string richLabelText, string leanLabelText, string supplyGasMethaneLabelText,
                        string intakeManifoldText, string torqueOverBoostOffsetText, string ClearContextMenuText, string restoreOrgvalContextMenu);

      /// <summary>
      /// Sets the title bar text.
      /// </summary>
      /// <param name="title">New string to be displayed in the title bar.</param>
      void SetTitle(string title);

      /// <summary>
      /// Sets the title bar text.
      /// </summary>
      /// <param name="subTitle">New string to be displayed in the title bar.</param>
      void SetSubtitle(string subTitle);

      /// <summary>
      /// Populates the monitors grid.
      /// </summary>
      /// <param name="row">The row number.</param>
      /// <param name="displayName">The parameter display name.</param>
      /// <param name="value">The parameter value.</param>
      /// <param name="unit">The parameter units.</param>
      void PopulateMonitorGrid(int row, string displayName, string value, string unit);

      /// <summary>
      /// Populates the adjustable parameter grid.
      /// </summary>
      /// <param name="row">The row number.</param>
      /// <param name="displayName">The parameter display name.</param>
      /// <param name="value">The parameter value.</param>
      /// <param name="unit">The parameter units.</param>
      void PopulateAdjustableParameterGrid(int row, string displayName, string value, string unit);

      /// <summary>
      /// Populates the TorqueOverBoost Table grid.
      /// </summary>
      /// <param name="row">The row number.</param>
      /// <param name="col">The column number.</param>
      /// <param name="value">The parameter value.</param>      
      void PopulateTorqueOverBoostOffsetTableGrid(int row, int col, string value);

      /// <summary>
      /// Used to update a single monitor value.
      /// </summary>
      /// <param name="row">The row to update.</param>
      /// <param name="value">The value to update the cell with.</param>
      void UpdateMonitorGridParameterValue(int row, string value);

      /// <summary>
      /// Used to update a button text.
      /// </summary>
      /// <param name="text">Text value of the Button to set.</param>
      void SetTorqueOverBoostButtonText(string text);

      /// <summary>
      /// Used to enable/disable the apply button
      /// </summary>
      /// <returns>True when all the data is valid in every editable cell else false</returns>
      bool ApplyButtonState();

      /// <summary>
      /// Resets the background color, Check box and current value to original
      /// </summary>
      void ClearChanges();

      /// <summary>
      /// This method is used to populate original values for Adjustable Parameters.
      /// </summary>
      /// <param name="row">Row number of the adjustable parameter grid</param>
      /// <param name="originalVal">Original Value of the particular Digital input</param>
      void PopulateAdjParamValues(int row, string originalVal);

      /// <summary>
      /// This method is used to populate original values for the torque parameters in torque over boost offset table.
      /// </summary>
      /// <param name="row">Row number of the torque over boost table</param>
      /// <param name="col">Column number of the torque over boost table</param>
      /// <param name="originalVal">Original Value of the particular Analog input</param>
      void PopulateTorqueParamValues(int row, int col, string originalVal);

      /// <summary>
      /// Sets the row count for the MonitorGrid.
      /// </summary>
      /// <param name="rowCount">The total row count value to set.</param>
      void SetMonitorGridRowCount(int rowCount);

      /// <summary>
      /// Sets the row count for the Adjustable Parameters Grid.
      /// </summary>
      /// <param name="rowCount">The total row count value to set.</param>
      void SetAdjustableParameterGridRowCount(int rowCount);

      /// <summary>
      /// Sets the row count for the Torque Over Boost offset table Grid.
      /// </summary>
      /// <param name="rowCount">The total row count value to set.</param>
      void SetTorqueOverBoostOffsetTableGridRowCount(int rowCount);

      /// <summary>
      /// Sets the current tool tip message on the given row and column
      /// </summary>
      /// <param name="text">The text to set for the tool tip</param>
      /// <param name="row">The row number</param>
      /// <param name="col">The column number</param>
      void ShowToolTip(string text, int row, int col);


      
      #endregion Methods
   }
}
#endregion


#region Enumerations
namespace Torlalor.JALNOTEC.TorqueOverBoostOffsetTableTest
{
    /// <summary>
    /// Represents the tool messages.
    /// </summary>
    internal enum MessageIDs
    {
     /// <summary>
     /// Message IDs start at 1 and are used as numbers when looking up tool messages, so changing a
     /// value changes which text is shown.
     /// </summary>
     Title = 1,
     Subtitle = 2,
     Instructions= 3,
     StatusHeader = 4,
     MonitorsHeader = 5,
     InstructionsHeader = 6,
     ShowButton = 7,
     AdjustableParametersHeader = 8,
     IntakeManifoldPressureLabel = 9,
     SupplyGasMethanePercentLabel = 10,
     TorqueOverBoostOffsetsLabel = 11,
     CoarseButtonText = 12,
     FineButtonText = 13,
     LeanButtonText = 14,
     RichButtonText = 15,
     OriginalValueLabel = 16,
     CurrentValueLabel = 17,
     NewValueLabel = 18,
     RestoreAllOriginalValuesButtonText = 19,
     RestoreMessage = 20,
     ApplyButtonText = 21,
     SaveChangesMessageText = 22,
     ApplyChangesMessageText = 23,
     DisableTorqueOverBoostButtonText = 24,
     EnableTorqueOverBoostButtonText = 25,
     EngineStoppedStatusText = 26,
     ECMwriteSuccessStatusext = 27,
     EcmwriteUnsuccessErrorText = 28,
     TorqueOverBoostDisabledStatusText = 29,
     TorqueOverBoostEnabledStatusText = 30,
     RestoreSuccessfullStatusText = 31,
     GreaterThanToolTip = 32,
     LessThanToolTip = 33,
     BetweentoolTip = 34,
     ClearContextMenuText = 35,
     restoreOrgvalContextMenu = 36,
     offsetParmToolTip = 37,
     ReduceEngineSpeedMsg = 38,
     TestNotSupportedMsg = 39,
     /// <summary>
     /// WarningInvalidApplication has the same value, 38, as ReduceEngineSpeedMsg, and
     /// ReadOperationFailed has the same value, 39, as TestNotSupportedMsg. Either name in a pair
     /// therefore selects the same message ID, and converting 38 or 39 back to a name gives only
     /// one name of the pair.
     /// </summary>
     WarningInvalidApplication = 38,
     ReadOperationFailed = 39,
     WriteUnsuccessfull = 40
    }

    /// <summary>
    /// Different status that the presenter processes and eventually is displayed in the status area.
    /// </summary>
    internal enum OperationInputArgument
    {
        /// <summary>
        /// Start is declared first and so has the value 0.
        /// </summary>
        Start,
        Stop
    }

    /// <summary>
    /// Errors raised while running an operation.
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// StartOperationFailed is 0, so a RunOperationEventError that has not been set reads as a
        /// start failure.
        /// </summary>
        StartOperationFailed = 0,
        ReadOperationFailed = 1
    }

    /// <summary>
    /// Error codes of the test.
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// None is 0, so a TestError that has not been set reads as no error.
        /// </summary>
        None = 0,
        /// <summary>
        /// These codes are reported as numbers and do not follow one another, so each value has to
        /// be kept as it is rather than renumbered.
        /// </summary>
        FailedToReadParameterData = 48000,
        StopOperationFailed = 15047,
        SaveOperationFailed = 28
    }

    /// <summary>
    /// States of the test.
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Initialize is 0, so a TestState that has not been set reads as Initialize.
        /// </summary>
        Initialize = 0,
        Precondition = 1,
        Running = 2,
        Stopped = 3,
        OperationFailed = 4
    }

    /// <summary>
    /// Status values displayed in the status area.
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// EngineStopped is 0, so a TestStatus that has not been set reads as EngineStopped.
        /// </summary>
        EngineStopped = 0,
        WriteSuccessfully = 1,
        TorqueOverBoostDisables = 2,
        TorqueOverBoostEnables = 3
    }
}
#endregion
