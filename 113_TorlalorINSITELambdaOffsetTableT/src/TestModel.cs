using System;
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.MessageLogger;
using ECMSERVICESAPILib;
using System.Threading;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Factory;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Errors;
using System.Windows.Forms;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
  /// <summary>
  /// This class is the root of the 'Model' portion of the paradigm.  
  /// This class contains all the methods that interact directly with the ECM
  /// </summary>
  [
    ClassInterface(ClassInterfaceType.None),
    ComVisible(true),
    Guid("a10071c8-73cb-47f1-9aff-237fa19af5ff"),
    ProgId("Torlalor.LambdaOffsetTableTestModel.1")
  ]
  public partial class TestModel : ECMTestHelper, ITestModel
  {

    #region Event handling

    public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
    public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
    public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
    public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
    public event EventHandler TestStopped;

    /// <summary>
    /// The test has ended: an error it ended with is reported first.
    /// </summary>
    private void OnTestStopped(TestError e)
    {
      if (e != TestError.None)
      {
        ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(e));
      }
      TestStopped?.Invoke(this, EventArgs.Empty);
    }
    private void OnErrorOccurred(RunOperationEventError eve)
    {
      ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(eve));
    }


    private void OnTestStatusUpdated(TestStatus e)
    {
      // This only records the new status. No TestStatusUpdated event is raised from here.
      TestStatus = e;
    }

    #endregion EventHandling

    #region Private members
    private object m_context;
    private TestState m_testState;
    private IDataService m_dataService;
    private IMonitorService m_monitorService;

    /// <summary>
    /// These three flags record which polling items this model has started, and StopPolling checks
    /// them to decide which items to stop. Nothing here ever sets m_isFaultsBeingSet to true.
    /// </summary>
    bool m_isAdjustablesBeingSet = false;
    bool m_isFaultsBeingSet = false;
    bool m_isOBDBeingSet = false;
    private int m_connectionType;
    private IECMServices m_ECMServices;
    private List<string> lstSupportedMonitorParameters = new List<string>();
    private List<string> lstSupportedAdjustableParamteres = new List<string>();
    private List<string> lstSupportedIntakeManifoldParameters = new List<string>();
    private List<string> lstSupportedSupplyGasParameters = new List<string>();
    private List<string> lstSupportedLambdaOffsetParameters = new List<string>();

    

    /// <summary>
    /// The status starts as EngineStopped (TestStatus has no READY_TO_RUN, which it was set to).
    /// After that it changes only through the TestStatus setter or OnTestStatusUpdated.
    /// </summary>
    private TestStatus m_TestStatus = TestStatus.EngineStopped;
    /// <summary>
    /// -1 marks that no test state has been set yet. CurrentTestState hands it back through
    /// Enum.Parse until StartTest or a caller assigns a real state.
    /// </summary>
    private int m_CurrentState = -1;
    private bool m_fullScanCompleted = false;

    #endregion Private members

    #region Public members
    public int CAFMODE_OriginalValue { get; set; }
    #endregion Public members

    /// <summary>
    /// Class Constructor.  Create a new instance of the TestModel class
    /// </summary>
    public TestModel() : base()
    {
    
    }


    #region ECMTestHelper
    /// <summary>
    /// Initializes the ECM.  
    /// </summary>
    /// <param name="regKeyPath">The registry key path where userpreferences are stored.</param>
    protected override void Init(string regKeyPath)
    {



      this.m_ECMServices = m_hal.ECMServices;
      m_monitorService = this.m_ECMServices.MonitorService;

      m_dataService = m_ECMServices.DataService;
      // The handler subscribed here is removed in UnLoad. Subscribing again without unloading
      // would attach it twice.
      m_dataService.DisplayValueUpdated += DataService_DisplayValueUpdated;
      m_connectionType = m_ECMServices.Connection.ConnectionType;
      // This subscription is removed in UnLoad, which assumes Init ran first: if m_ECMServices is
      // still null, UnLoad throws before it gets to the data-service check.
      m_ECMServices.Events.CommunicationStateChange += Events_CommunicationStateChange;


    }

    /// <summary>
    /// Event handler to handle event triggered when there is a change in communications state
    /// </summary>
    /// <param name="arg1"></param>
    /// <param name="parameterId"></param>
    private void Events_CommunicationStateChange(string arg1, string parameterId)
    {
      // A connection lost while the test runs ends it.
      if (CurrentTestState == TestState.Running && !IsConnectionActive())
      {
        StopPolling();
        CurrentTestState = TestState.Stopped;
        OnTestStopped(TestError.None);
      }
    }

    /// <summary>
    /// Releases the unmanaged resources held by the test..
    /// </summary>
    /// <remarks>This method is called by ECMTestHelper, it will be called once at an undetermined time.</remarks>
    protected override void UnLoad()
    {
      
      m_ECMServices.Events.CommunicationStateChange -= Events_CommunicationStateChange;

      // This null check covers only the data service. The communication-state unsubscribe above it
      // has no such guard.
      if (m_dataService != null)
      {
        m_dataService.DisplayValueUpdated -= DataService_DisplayValueUpdated;
      }
      // The services hand nothing more to the page's thread.
      hal?.Dispose();
    }
    #endregion ECMTestHelper

    #region TestModel Methods

    #endregion TestModel Methods



    #region ITestModel Methods

    /// <summary>
    /// Indicates if the physical transport connection is to a simulator.
    /// </summary>
    /// <returns>A boolean indicating if the connection is to a simulator.</returns>
    public bool IsSimulatorConnection()
    {
      return this.m_ECMServices.Connection.IsSimulator;
    }

    /// <summary>
    /// Indicates if the physical transport connection is active.
    /// </summary>
    /// <returns>A boolean indicating if the connection is active.</returns>
    public bool IsConnectionActive()
    {
      return this.m_ECMServices.Connection.IsActive;
    }

    /// <summary>
    /// This method will get the test enable state 
    /// </summary>
    public int getTestEnableParmValue()
    {
      // This stays -1 when the element is null, and that case is also written to the test message
      // log.
      int enableParmValue = -1;
      IValueElement ve = m_ECMServices.DataService.GetValueElement("GET_EPA2010_TEST_ENABLE_VALUE");

      if (ve != null)
      {
        enableParmValue = ve.RawValue;
      }
      else
        this.TestMessage("Test Enable Value read is Null", "getTestEnableParmValue", MessageType.Default, null);

      return enableParmValue;
    }

    /// <summary>
    /// This method returns the display information of the specified parameter.
    /// </summary>
    /// <param name="parameterId">Parameter ID</param>
    /// <returns>Parameter display info</returns>
    public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
    {
      // The name and unit come from the metadata of the helper's ECU. (The struct was set to null,
      // which does not compile.)
      Kernel.ECMServicesAPI.IMetadataServices metadata = ECMServices.MetadataServices;
      int id = Convert.ToInt32(parameterId, System.Globalization.CultureInfo.InvariantCulture);
      int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
      IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, id);
      ParameterDisplayInfo parameterDisplayInfo = new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(id, ecuType),
        definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
      return parameterDisplayInfo;
    }

    #endregion ITestModel Methods

    #region Private methods

    /// <summary>
    /// A polled monitor parameter's value, while the test runs.
    /// </summary>
    private void DataService_DisplayValueUpdated(object sender, DisplayValueUpdatedEventArgs displayArgs)
    {
      string parameterId = displayArgs.ParameterId.ToString(System.Globalization.CultureInfo.InvariantCulture);
      if (CurrentTestState == TestState.Running && lstSupportedMonitorParameters.Contains(parameterId))
      {
        MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(parameterId, displayArgs.DisplayValue));
      }
    }

    /// <summary>
    /// Writes the group's original values back to the ECM's RAM; a write the ECM does not take is
    /// reported (SaveOperationFailed).
    /// </summary>
    /// <param name="igroup">The original values by parameter id.</param>
    public void RestoreAllOriginalValues(IParameterValueGroup igroup)
    {
      try
      {
        m_ECMServices.CommandService.SetParameters(igroup);
      }
      catch (Exception ex)
      {
        HandleException(ex);
        ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.SaveOperationFailed));
      }
    }

    #region Read the Parameters 
    public IGroup readAllLambdaParams()
    {
      return ReadAll(lstSupportedLambdaOffsetParameters);
    }

    public IGroup ReadAllIntakeManifoldParms()
    {
      return ReadAll(lstSupportedIntakeManifoldParameters);
    }

    public IGroup ReadAllSGMPParms()
    {
      return ReadAll(lstSupportedSupplyGasParameters);
    }

    public IGroup ReadAllAdjusatableParms()
    {
      return ReadAll(lstSupportedAdjustableParamteres);
    }

    /// <summary>
    /// Reads the parameters of the list from the ECM as one group; null (reported,
    /// FailedToReadParameterData) when they cannot be read.
    /// </summary>
    private IGroup ReadAll(List<string> parameterIds)
    {
      try
      {
        IGroup group = Services.ReadGroup(new ParameterGroup(0, parameterIds.Select(id => Convert.ToInt32(id, System.Globalization.CultureInfo.InvariantCulture))));
        if (group != null && group.All(parameter => parameter.LastReadStatus == ECMServicesErrorCodes.NoError))
        {
          return group;
        }
      }
      catch (Exception ex)
      {
        HandleException(ex);
      }
      ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.FailedToReadParameterData));
      return null;
    }

    #endregion

    /// <summary>
    /// The upper limit of the intake manifold pressure points, as the ECM gives it.
    /// </summary>
    public string GetIntakeParmMaxlimit()
    {
      string displayValue = string.Empty;
      displayValue = GetDisplayValue(TestTokens.MaxLimitOfIntakeParm.ToString(System.Globalization.CultureInfo.InvariantCulture));
      return displayValue;
    }

    /// <summary>
    /// The upper limit of the supply gas methane percent points, as the ECM gives it.
    /// </summary>
    public string GetSupplyGasParmlimit()
    {
      string displayValue = string.Empty;
      displayValue = GetDisplayValue(TestTokens.MaxlimitOfSupplyGasParm.ToString(System.Globalization.CultureInfo.InvariantCulture));
      return displayValue;
    }

    #endregion Private methods

    #region Event handling
    #endregion Event handling


    #region Commands
    #region CloseLoopControlGroup

    #region CloseLoopControlGroup Parms
    // BIT_1 - LAM_SYS_ENBL_SW
    // BYT_4 - MAX_LIM_LAM_AD
    // BYT_3 - MIN_LIM_LAM_AD
    // WRD_7 - CEA_MAF_FL_DECAY_TC
    // WRD_5 - CEA_MAX_MAF_LOW_LIM
    // WRD_6 - CEA_MAX_MAF_UPPER_LIM
    // BYT_1 - CEA_MAX_MGP_LOW_LIM
    // BYT_2 - CEA_MAX_MGP_UPR_LIM
    // WRD_8 - LAM_ADP_SPEED 
    // WRD_3 - CEA_RISE_TC
    // WRD_1 - CEA_SER_MIN_EGR_DVAL
    // WRD_2 - CEA_SER_MIN_EGR_DVAL2

    #endregion CloseLoopControlGroup Parms

    #endregion CloseLoopControlGroup

    #region LAMBDAOffsetTableGroup

    #region LAMBDAOffsetTableGroup Parms

    // CEA_LOAD_SF_10P 
    // CEA_LOAD_SF_11P
    // CEA_LOAD_SF_12P
    // CEA_LOAD_SF_1P
    // CEA_LOAD_SF_2P
    // CEA_LOAD_SF_3P
    // CEA_LOAD_SF_4P
    // CEA_LOAD_SF_5P 
    // CEA_LOAD_SF_6P
    // CEA_LOAD_SF_7P
    // CEA_LOAD_SF_8P
    // CEA_LOAD_SF_9P
    #endregion LAMBDAOffsetTableGroup Parms
    #endregion LAMBDAOffsetTableGroup


    #region IntakeManifoldPressureGroup

    #region IntakeManifoldPressureGroup Parms 
    // WRD_207 - RAM_ECT_1_VALUE 
    // SPN_102 - RAM_IMP_VALUE  
    // SPN_477 - RAM_IAT_VALUE
    #endregion IntakeManifoldPressureGroup Parms


    #endregion IntakeManifoldPressureGroup


    #region SuppylGasGroup

    #region  SuppylGasGroup Parms 


    //WRD_10 - CEA_TPS_GF_L30 L29  10 Load Points from  WRD_11 - CEA_TPS_GF_L29- WRD_20 - CEA_TPS_GF_L20
    //WRD_21 - CEA_TPS_GF_L19 L18  10 Load Points from WRD_22 - CEA_TPS_GF_L18- WRD_31 - CEA_TPS_GF_L10   

    #endregion SuppylGasGroup Parms



    #endregion SuppylGasGroup


    #region Monitor Parameters

    #region GetTitleRPM
    public int GetEngineSpeed()
    {

      double MaximumEngineSpeed = 0;
      try
      {
        // Convert.ToInt16 throws on text that is not a whole number or is outside -32768..32767,
        // for example "1800.5" or "40000". The exception is logged and 0 is returned, so a reading
        // of 0 can also mean the value could not be read.
        MaximumEngineSpeed = Convert.ToInt16(m_hal.ECMServices.DataService.GetDisplayValue(Parameters.ENG_SPD));
      }
      catch (Exception exe)
      {
        m_hal.ECMServices.MessageLogger.LogMessage(exe.ToString());
      }
      return (int)MaximumEngineSpeed;
    }



    #endregion

    #region SetEngineSpeed

    /// <summary>
    /// Sets the engine speed: a simulator's only (a tool sets no engine speed on an engine).
    /// </summary>
    public void SetEngineSpeed(string val)
    {
      if (IsSimulatorConnection())
      {
        IParameterValueGroup igroup = m_ECMServices.CommandService.CreateParameterValueGroup(false);
        igroup.AddParameterValue(Parameters.ENG_SPD, val);
        m_ECMServices.CommandService.SetParameters(igroup);
      }
    }


    #endregion

    #region Get MNPAJEN

    /// <summary>
    /// Get MNPAJEN value for Monitoring
    /// </summary>
    /// <returns></returns>
    public int GetMNPAJENvalue()
    {

      IValueElement returnValue = m_ECMServices.DataService.GetValueElement(Parameters.CEA_MAX_NPA_JENBLD);
      if (returnValue == null)
      {
        // A return of -1 marks a missing value element, so callers can tell it apart from a real
        // raw value.
        return -1;
      }
      return returnValue.RawValue;
    }
    #endregion
    #region Getter & Settor for C_AFMODE 
    /// <summary>
    /// Get C_AFMODE value for Monitoring
    /// </summary>
    /// <returns></returns>
    public int Get_C_AFMODE_value()
    {
      // There is no null check here, unlike in GetMNPAJENvalue. If GetValueElement returns null,
      // this throws a NullReferenceException to the caller.
      int returnValue = Convert.ToInt32(m_ECMServices.DataService.GetValueElement(Parameters.Control_AFMODE).RawValue);      
      return returnValue;
    }

    /// <summary>
    /// Get original C_AFMODE value
    /// </summary>
    /// <returns></returns>
    private int GetCAFMODEOriginalValue()
    {
      return CAFMODE_OriginalValue;
    }

    /// <summary>
    /// Set C_AFMODE value for Monitoring
    /// </summary>
    public void set_C_AFMODE_value(string val)
    {
      // The group holds only the AFMODE entry, so SetParameters writes just that one parameter.
      // The value is passed on as the display string the caller supplied.
      IParameterValueGroup igroup = m_ECMServices.CommandService.CreateParameterValueGroup(false);
      igroup.AddParameterValue(Parameters.Control_AFMODE, val);
      m_ECMServices.CommandService.SetParameters(igroup);
    }
    #endregion C_AFMODE Getter & Settor

    #endregion Monitor Parameters
    #region Command

    /// <summary>
    /// Cycles the key so the ECM takes its calibration again: on a simulator the engine stops and
    /// runs again at its original speed; else the communication with the ECU is suspended and
    /// resumed.
    /// </summary>
    public void KeySwitchOnOff()
    {
      if (IsSimulatorConnection())
      {
        SetEngineSpeed(TestConstants.SimulatorZeroEngineSpeed);
        SetEngineSpeed(TestConstants.SimulatorOrgEngineSpeed);
      }
      else
      {
        ECMServices.Connections.Get(ConnectionId).SuspendCommunicationSynchronously(ModuleId);
        ECMServices.Connections.Get(ConnectionId).ResumeCommunication(ModuleId);
      }
    }

    #region Set Parameters
    #region WriteProcedures
    /// <summary>
    /// Copies the ECM's RAM to its EEPROM (operation RAMToEEToken); a copy the ECM does not take
    /// is reported (SaveOperationFailed).
    /// </summary>
    public void issueCopyRAMToEECommand()
    {
      try
      {
        IGroup outParams;
        if (Services.ExecuteOperation(TestTokens.RAMToEEToken, new Kernel.DataServices.ParameterValueGroup(), out outParams) == TestConstants.OperationSuccess)
        {
          return;
        }
      }
      catch (Exception ex)
      {
        HandleException(ex);
      }
      ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.SaveOperationFailed));
    }
    #endregion WriteProcedures
    #region Commit RAM to EEPROM

    /// <summary>
    /// Runs the ECM from RAM (in development mode, so written values take effect at once), or
    /// from EEPROM.
    /// </summary>
    public void setRAMMode(bool runFromRAM)
    {
      IParameterValueGroup igroup = m_ECMServices.CommandService.CreateParameterValueGroup(true);
      if (runFromRAM)
      {
        igroup.AddParameterValue(TestTokens.StateToken.ToString(System.Globalization.CultureInfo.InvariantCulture), TestConstants.DevMode);
      }
      igroup.AddParameterValue(TestTokens.Run_Location_token.ToString(System.Globalization.CultureInfo.InvariantCulture), runFromRAM ? TestConstants.RamMode : TestConstants.EEmode);
      m_ECMServices.CommandService.SetParameters(igroup);
    }

    /// <summary>
    /// Returns the ECM to its default mode, running from EEPROM.
    /// </summary>
    public void setDefaultMode()
    {
      IParameterValueGroup igroup = m_ECMServices.CommandService.CreateParameterValueGroup(true);
      igroup.AddParameterValue(TestTokens.StateToken.ToString(System.Globalization.CultureInfo.InvariantCulture), TestConstants.DefaultMode);
      igroup.AddParameterValue(TestTokens.Run_Location_token.ToString(System.Globalization.CultureInfo.InvariantCulture), TestConstants.EEmode);
      m_ECMServices.CommandService.SetParameters(igroup);
    }

    #endregion Commit RAM to EEPROM

    /// <summary>
    /// 
    /// </summary>
    /// <param name="parameterId"></param>
    /// <param name="desiredValue"></param>
    /// <param name="BlockedParameterId"></param>
    /// <param name="valueIsRaw"></param>
    /// <returns></returns>
    public bool SetParameterValue(
    int parameterId, 
      string desiredValue, 
      out int BlockedParameterId,
       
      bool valueIsRaw = false)
    {
      // The value goes to the ECM's RAM; a value the ECM does not take is refused with the
      // parameter's id, else no id (0) is blocked.
      BlockedParameterId = 0;
      try
      {
        IParameterValueGroup igroup = m_ECMServices.CommandService.CreateParameterValueGroup(valueIsRaw);
        igroup.AddParameterValue(parameterId.ToString(System.Globalization.CultureInfo.InvariantCulture), desiredValue);
        m_ECMServices.CommandService.SetParameters(igroup);
        return true;
      }
      catch (Exception ex)
      {
        HandleException(ex);
        BlockedParameterId = parameterId;
        return false;
      }
    }


    #endregion Set Parameters
    #region Test
    #region Get Parameters
    /// <summary>    /// Returns the display value of specified parameter.    /// </summary>    /// <param name="tokenId">Parameter ID</param>    /// <returns>Display value of the specified parameter</returns>
    public string GetDisplayValue(string tokenId)
    {
      string displayValue = string.Empty;

      displayValue = m_ECMServices.DataService.GetDisplayValue(tokenId);

      return displayValue;
    }

    public int GetRawValue(string tokenId)
    {
      int displayValue = 0;

      // The RawValue of the returned element is read without a null check. The local is named
      // displayValue, but it holds the raw integer, not display text.
      displayValue = m_ECMServices.DataService.GetParameterValueNoGrf(tokenId).RawValue;

      return displayValue;
    }
    #endregion Get Parameters

    #endregion Test
    /// <summary>
    /// Starts the test: the closed-loop lambda mode is kept as the original, the ECM runs from
    /// RAM and the monitors are polled. A running test is not started again; a start the ECM does
    /// not take is reported (StartOperationFailed).
    /// </summary>
    public TestState StartTest()
    {
      if (this.CurrentTestState == TestState.Running)
      {
        return this.CurrentTestState;
      }
      try
      {
        CAFMODE_OriginalValue = Get_C_AFMODE_value();
        setRAMMode(true);
        SetMonitorParameters();
        this.CurrentTestState = TestState.Running;
      }
      catch (Exception ex)
      {
        HandleException(ex);
        this.CurrentTestState = TestState.OperationFailed;
        OnErrorOccurred(RunOperationEventError.StartOperationFailed);
      }
      return this.CurrentTestState;
    }

    /// <summary>
    /// Stops the test: the monitors are no longer polled.
    /// </summary>
    public TestState StopTest()
    {
      if (this.CurrentTestState == TestState.Running)
      {
        StopPolling();
        this.CurrentTestState = TestState.Stopped;
        OnTestStopped(TestError.None);
      }
      return this.CurrentTestState;
    }
    #endregion Commands

    /// <summary>
    /// Validate before save operation: the table is saved with closed-loop lambda enabled.
    /// </summary>
    /// <returns>True/False based on validation outcome</returns>
    public bool CheckPreSaveCondition()
    {
      return Get_C_AFMODE_value() == Parameters.ClosedLoopLambdaEnabled;
    }


    /// <summary>
    /// Stops the polling.
    /// </summary>
    private void StopPolling()
    {
      if (m_isAdjustablesBeingSet == true)
      {
        m_ECMServices.StopPolling(OBD2DataItems.OBDADJUSTABLE);
      }

      if (m_isFaultsBeingSet == true)
      {
        m_ECMServices.StopPolling(OBD2DataItems.FAULTPARAMETERS);
      }

      if (m_isOBDBeingSet == true)
      {
        m_ECMServices.StopPolling(OBD2DataItems.OBD);
      }
    }

    public void SetAdjustableParameters()
    {
      // StopPolling runs before each reconfigure so that any item this model already started is
      // stopped before a new parameter list is attached. The flags are never cleared, so every
      // later call stops each item that was ever started, even if it was already stopped.
      StopPolling();

      // The lists are passed as held, and the public list properties return these same instances.
      // Whatever callers have added before this call is what gets polled.
      m_ECMServices.ConfigurePolling(OBD2DataItems.OBDADJUSTABLE, lstSupportedAdjustableParamteres);

      //Start polling
      m_ECMServices.StartPolling(OBD2DataItems.OBDADJUSTABLE);

      // The flag is set only after StartPolling returns. If configuring or starting throws,
      // StopPolling will not try to stop this item later.
      m_isAdjustablesBeingSet = true;
    }

    /// <summary>
    /// Initializes intake manifold monitoring methods
    /// </summary>
    public void SetIntakeManifoldParameters()
    {
      StopPolling();

      // The intake-manifold and supply-gas setups share the OBD polling item. Whichever of the two
      // runs last replaces the other's parameter list, so only one of those groups is polled at a
      // time.
      m_ECMServices.ConfigurePolling(OBD2DataItems.OBD, lstSupportedIntakeManifoldParameters);

      //Start polling
      m_ECMServices.StartPolling(OBD2DataItems.OBD);

      m_isOBDBeingSet = true;
    }

    /// <summary>
    /// Initializes supply gas monitoring methods
    /// </summary>
    public void SetSupplyGasMethaneParameters()
    {
      StopPolling();

      m_ECMServices.ConfigurePolling(OBD2DataItems.OBD, lstSupportedSupplyGasParameters);

      //Start polling
      m_ECMServices.StartPolling(OBD2DataItems.OBD);

      m_isOBDBeingSet = true;
    }

    /// <summary>
    ///Lambda Offset parameter
    /// </summary>
    public void SetLambdaOffsetParameters()
    {
      StopPolling();

      // The lambda-offset setup reuses the OBDADJUSTABLE item that SetAdjustableParameters also
      // configures. Running this method replaces the adjustable list, and the same happens the
      // other way round.
      m_ECMServices.ConfigurePolling(OBD2DataItems.OBDADJUSTABLE, lstSupportedLambdaOffsetParameters);

      //Start polling
      m_ECMServices.StartPolling(OBD2DataItems.OBDADJUSTABLE);

      m_isAdjustablesBeingSet = true;
    }

    /// <summary>
    /// Initializes monitoring methods for monitor parameters
    /// </summary>
    public void SetMonitorParameters()
    {
      StopPolling();

      m_ECMServices.ConfigurePolling(OBD2DataItems.OBD, lstSupportedMonitorParameters);

      //Start polling
      m_ECMServices.StartPolling(OBD2DataItems.OBD);

      m_isOBDBeingSet = true;
    }

    public List<string> SupportedMonitorParametersList
    {
      get { return lstSupportedMonitorParameters; }
    }

    public List<string> SupportedAdjustableParametersList
    {
      get { return lstSupportedAdjustableParamteres; }
    }

    public List<string> SupportedIntakeManifoldParametersList
    {
      get { return lstSupportedIntakeManifoldParameters; }
    }

    public List<string> SupportedSupplyGasParametersList
    {
      get { return lstSupportedSupplyGasParameters; }
    }

    public List<string> SupportedLambdaOffsetParametersList
    {
      get { return lstSupportedLambdaOffsetParameters; }
    }
    /// <summary>
    /// Test Status.
    /// </summary>
    public TestStatus TestStatus
    {
      get { return m_TestStatus; }
      set { m_TestStatus = value; }
    }

    public TestState CurrentTestState
    {
      set { m_CurrentState = (int)value; }
      // Enum.Parse on the string form of the stored int maps it back to a TestState, and because
      // the string is numeric, a value with no named member still parses rather than throwing. The
      // initial value of -1 is returned that way until the setter is called.
      get { return (TestState)Enum.Parse(typeof(TestState), m_CurrentState.ToString()); }
    }

    #endregion Commands

  }
}
