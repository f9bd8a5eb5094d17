using System;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ADDINFACTORYAPILib;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.CSSHelperComponent;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using ECMTESTAPILib;
using ECMSERVICESAPILib;
#if SCRPERFORMANCE_LEFT_OUT // the ECM test API's Constants and EventIDs exist in no part, and nothing here uses them
using FIConstants = ECMTESTAPILib.Constants;
using ECMEventIDs = ECMTESTAPILib.EventIDs;
#endif
using EventIDs = Torlalor.INSITE.CNL.Common.EventIDs;

namespace Torlalor.INSITE.AftertreatmentSCRPerformanceTest
{
	/// <summary>
	/// Controller for the AftertreatmentSCRPerformanceTest Application
	/// </summary>
	public partial class AftertreatmentSCRPerformanceTestController : IAftertreatmentSCRPerformanceTestController
	{
		#region Members

		/* Reference to View */
		private IAftertreatmentSCRPerformanceTestView _view;

		/* Reference to Model */
		private IAftertreatmentSCRPerformanceTestModel _model;

		/* Reference to look of controller */
		private ILocalizedStringProvider _appLook;

		/* Flag to check if controller is running or not */
		private bool _isRunning;

		/* Operation ID of controller */
		private object _operationId;

		private IEventPublisher _eventManager;

		/* Reference error display to publish error messages on status bar in INSITE */
		private IErrorDisplay _errorMessageDisplay;

		private IAddInFactory _addInFactory;

		#endregion

		#region Public Methods

		/// <summary>
		///     AftertreatmentSCRPerformanceTestController(), default constructor for SCR performance test controller.
		/// </summary>
		public AftertreatmentSCRPerformanceTestController()
		{
		}

		/// <summary>
		///     AftertreatmentSCRPerformanceTestController(), constructor for SCR performance test controller.
		/// </summary>
		/// <remarks></remarks>
		public AftertreatmentSCRPerformanceTestController(IAftertreatmentSCRPerformanceTestView testView)
		{
			this._view = testView;

			// Wire up events from view
			this._view.LoadUIPage += this.LoadUIPage;
			this._view.OnStartTest += this.StartTest;
			this._view.OnStopTest += this.StopTest;
			this._view.Unload += this.Unload;
			this._view.SetModel += this.SetModel;
			this._view.OnInit += this.Init;
			this._view.ExecuteCallbackForIsTestActive += this.IsTestActive;
			this._view.ExecuteCallbackForCanExitTest += this.CanExitTest;
#if SCRPERFORMANCE_LEFT_OUT // the view has no help or previous-page requests
			this._view.RequestCloseHelp += this.RequestCloseHelp;
			this._view.RequestHelp += this.RequestHelp;
			this._view.RequestPreviousPage += this.OnPreviousPageRequested;
#endif
		}

#if SCRPERFORMANCE_LEFT_OUT // written against a support result class (IsSupported, Error), a token manager, the model's
		// monitor data (GetMonitorData, EnabledData) and a FIM interface that exist in no part; the
		// part's SCRPerformanceTestSupport is an enum. The model's IsTestSupported makes this check.
		/// <summary>
		/// IsTestSupported(), function to call when status is requested
		/// of SCR Performance Test
		/// </summary>
		/// <returns>reference to SCRPerformanceTestSupport object containing support and error data</returns>
		public SCRPerformanceTestSupport IsTestSupported()
		{
			// The result starts with IsSupported unset and Error unset; each branch below assigns
			// IsSupported, and only the exception path also sets Error.
			SCRPerformanceTestSupport isSCRPerformanceTestSupported = new SCRPerformanceTestSupport();

			// Check to see if the SCR performance test tokens are supported by INSITE.
			if (!AppServices.TokenManager.IsTokenSupported(SCRPerformanceTestTokens.AFTSCRPerformanceTestEnable) ||
				!AppServices.TokenManager.IsTokenSupported(SCRPerformanceTestTokens.AFTSCRPerformanceTestUserSelectable) ||
				!AppServices.TokenManager.IsTokenSupported(SCRPerformanceTestTokens.AFTSCRPerfTestStatus))
			{
				// token(s) not supported, so SCR perfromance Test not supported
				isSCRPerformanceTestSupported.IsSupported = false;
			}
			else
			{
				// Requires SetModel or Init to have run first; with no model this line throws
				// before the try block can catch it.
				IMonitorManager monitorManager = this._model.MonitorManager;

				// Any failure reading the enable token, including a null monitorData, is reported
				// as not supported with the product-link error rather than thrown.
				try
				{
					IMonitorData monitorData = null;

					// get the monitor data for test enable token
					monitorManager.GetMonitorData
					(
						SCRPerformanceTestTokens.AFTSCRPerformanceTestEnable,
						out monitorData
					);

					// if the enable token's enabled data is not the enabled value, test not supported
					if (monitorData.EnabledData == SCRPerformanceTestConstants.TestIsEnabled)
					{
						// Supported only when the enabled data equals TestIsEnabled (1); any other
						// value, including zero, means the controller has the test switched off.
						isSCRPerformanceTestSupported.IsSupported = true;
					}
					else
					{
						isSCRPerformanceTestSupported.IsSupported = false;
					}
				}
				catch (Exception e)
				{

					AppServices.ErrorDisplay.PublishError(e.Message);

					// exception, so not supported
					isSCRPerformanceTestSupported.IsSupported = false;
					isSCRPerformanceTestSupported.Error = SCRPerformanceTestError.ProductLinkInformationNotFound;
					// Returns early so the caller sees both the not-supported flag and the error
					// code together.
					return isSCRPerformanceTestSupported;
				}
			}

			return isSCRPerformanceTestSupported;
		}
		/// <summary>
		/// Always returns true whatever the comparison outputs hold; the counts are only shown as a
		/// message.
		/// </summary>
		private bool IsTestSupportedFF()
		{
			SCRPerformanceTestSupport isSCRPerformanceTestSupported = new SCRPerformanceTestSupport();
			IFimComparisonOutputs fimComparisonOutputs = AppServices.FimInterface.RunFimUsingParameterSet(1, false);
			DisplayHelper.Message("fimComparisonOutputs " + fimComparisonOutputs.Results.Count.ToString() + "fimComparisonOutputs" + fimComparisonOutputs.TroubleshootingEventIdentifiers.Count.ToString(), Torlalor.INSITE.MessageLogger.MessageType.Error, true);
				return true;
		}
#endif

		/// <summary>
		/// SetModel(ISCRPerformanceTestModel model), function to set reference to SCR performance 
		/// test model in controller
		/// </summary>
		public void SetModel(IAftertreatmentSCRPerformanceTestModel testModel)
		{
			this._model = testModel;
		}

		/// <summary>
		/// LoadUIPage(), function to call when UI Page is loaded
		/// </summary>
		public void LoadUIPage()
		{
			// do not call anything.
		}

		/// <summary>
		/// Init(), function to call when SCR Performance Test is suppose to begin operation
		/// </summary>
		/// <param name="regKeyPath">registry key path where help file is registered</param>
		/// <param name="errorDisplayValue">error display control of INSITE</param>        
		public void Init(string regKeyPath, object errorDisplayValue, object kernel)
		{
#if SCRPERFORMANCE_LEFT_OUT // written against an application services layer (AppServices, DisplayHelper, the view's calibration and display-list calls, operation events and prompts on the kernel, a model made by the controller) that exists in no part
			try
			{
				DisplayHelper.SetEngineContext();
				this._view.Initializing = true;
				// The help interface must be initialised before the view can request help or close
				// help.
				AppServices.HelpInterface.InitHelpCom(regKeyPath);

				// Set the member variables.
				this._operationId = SCRPerformanceTestConstants.OperationID;

				// Create the model.
				this._model = new AftertreatmentSCRPerformanceTestModel(this, this._view);

				//subscribe the events published by the model
				(this._model as AftertreatmentSCRPerformanceTestModel).ErrorOccurred +=
					new EventHandler<ErrorOccurredEventArgs>(this.OnModelErrorOccurred);
				(this._model as AftertreatmentSCRPerformanceTestModel).RunOperation +=
					new EventHandler<RunOperationEventArgs>(this.ProcessRunOperationCallback);
				(this._model as AftertreatmentSCRPerformanceTestModel).TestStatusUpdated +=
					new EventHandler<TestStatusUpdatedEventArgs>(this.OnModelTestStatusUpdated);
				(this._model as AftertreatmentSCRPerformanceTestModel).NOxOutTestStatusUpdated +=
					new EventHandler<NOxTestStatusUpdatedEventArgs>(this
						.OnModelNOxOutTestStatusUpdated);
				(this._model as AftertreatmentSCRPerformanceTestModel).MonitorDataUpdated +=
					new EventHandler<MonitorUpdatedEventArgs>(this.OnMonitorDataUpdatedUpdated);
				(this._model as AftertreatmentSCRPerformanceTestModel).NOxInTestStatusUpdated +=
					new EventHandler<NOxInTestStatusUpdatedEventArgs>(this.OnModelNOxInTestStatusUpdated);
				(this._model as AftertreatmentSCRPerformanceTestModel).CatalystTestStatusUpdated +=
					new EventHandler<CatalystTestStatusUpdatedEventArgs>(this.OnModelCatalystTestStatusUpdated);
				(this._model as AftertreatmentSCRPerformanceTestModel).IsPendingChanged +=
					new EventHandler(this.OnModelIsPendingChanged);

				// The error display must be initialised before later failures in this method reach
				// PublishError in the catch block.
				AppServices.ErrorDisplay.Initialize(errorDisplayValue as Torlalor.INSITE.CNL.Errors.IErrorDisplay, "AftertreatmentSCRPerformanceTest");
				this._eventManager = kernel as IEventPublisher;
				this._errorMessageDisplay = errorDisplayValue as IErrorDisplay;
				// The direct cast throws InvalidCastException if kernel is not an IEventPublisher,
				// which the catch below turns into a published error; the earlier "as" would have
				// left the field null.
				this._eventManager = (IEventPublisher)kernel;

				// Each calibration or verification result event is routed to EventSettingChanged,
				// so a new event that should refresh the settings needs its own subscription here.
				this._eventManager.SubscribeToOperationEvent(Convert.ToUInt16(EventIDs.SensorPlausibilityFUNsVerificationSuccess),
																	 new OperationEventCallback(this.EventSettingChanged));

				this._eventManager.SubscribeToOperationEvent(Convert.ToUInt16(EventIDs.SensorPlausibilityFUNsVerificationFailed),
															 new OperationEventCallback(this.EventSettingChanged));

				this._eventManager.SubscribeToOperationEvent(Convert.ToUInt16(EventIDs.DEFDosingFUNsVerificationSuccess),
															 new OperationEventCallback(this.EventSettingChanged));

				this._eventManager.SubscribeToOperationEvent(Convert.ToUInt16(EventIDs.DEFDosingFUNsVerificationFailed),
															 new OperationEventCallback(this.EventSettingChanged));

				this._eventManager.SubscribeToOperationEvent(Convert.ToUInt16(EventIDs.ECMCalibrationUpdateFailed),
															 new OperationEventCallback(this.EventSettingChanged));

				this._eventManager.SubscribeToOperationEvent(Convert.ToUInt16(EventIDs.ECMCalibrationUpdateSuccessful),
															 new OperationEventCallback(this.EventSettingChanged));

				this._eventManager.SubscribeToOperationEvent(Convert.ToUInt16(EventIDs.ECMCalibrationRevertSuccessful),
															 new OperationEventCallback(this.EventSettingChanged));

				this._view.ExecuteDisplayListOp(true);
				this._view.OnOpCalibrationEnable(true);

				this._eventManager.SubscribeToOperationPrompt(this._view.GetDefaultLogFilePath());
				// This second model instance is used only to read the export file path and is not
				// wired to any of the handlers above.
				AftertreatmentSCRPerformanceTestModel SetModel = new AftertreatmentSCRPerformanceTestModel(this, this._view);
				SetModel.GetExportDataFilePath();

			}
			catch (Exception exc)
			{
				AppServices.ErrorDisplay.PublishError(exc.Message);
			}
#else
			// The model is the page's helper, set before; the view hands over the host's error
			// display and kernel.
			try
			{
				this._errorMessageDisplay = errorDisplayValue as IErrorDisplay;
				this._operationId = SCRPerformanceTestConstants.OperationID;
				this._appLook = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
				this._appLook.StringTable = AftertreatmentSCRPerformanceTestResources.ResourceManager;

				//subscribe the events published by the model
				this._model.ErrorOccurred += this.OnModelErrorOccurred;
				this._model.ErrorOccurredInOperation += this.ProcessRunOperationCallback;
				this._model.SCRPerformanceTestStatusUpdated += this.OnModelTestStatusUpdated;
				this._model.SCRNOxTestStatusUpdated += this.OnModelNOxOutTestStatusUpdated;
				this._model.SCRNOxInTestStatusUpdated += this.OnModelNOxInTestStatusUpdated;
				this._model.SCRCatalystTestStatusUpdated += this.OnModelCatalystTestStatusUpdated;
				this._model.MonitorUpdated += this.OnMonitorDataUpdatedUpdated;
				this._model.TestStopped += this.OnModelTestStopped;

				this._view.SetTitle(this.GetText(SCRPerformanceTestString.Title));
				this._view.SetSubtitle(this.GetText(SCRPerformanceTestString.Subtitle));
				this._view.InitializeUI(this.GetText(SCRPerformanceTestString.StatusHeader), this.GetText(SCRPerformanceTestString.MonitorsHeader));
				this._view.DisplayCautionMessage(this.GetText(SCRPerformanceTestString.Instructions) + Environment.NewLine + Environment.NewLine + this.GetText(SCRPerformanceTestString.CautionMessage),
					this.GetText(SCRPerformanceTestString.InstructionsHeader));
				this._view.SetGridHeader(this.GetText(SCRPerformanceTestString.Parameter_NAME), this.GetText(SCRPerformanceTestString.Parameter_VALUE), this.GetText(SCRPerformanceTestString.Parameter_UNITS));
				foreach (var monitor in MonitorRows)
				{
					ParameterDisplayInfo displayInfo = this._model.GetParameterDisplayInfo(monitor.Token);
					this._view.PopulateMonitorGrid(monitor.Row, this.GetText(monitor.Name), displayInfo.DisplayUnits);
					this._view.UpdateMonitorGridParameterValue(monitor.Row, this._model.GetDisplayValue(monitor.Token));
				}

				// The support check, then the ECM's readouts of the test.
				if (this._model.IsTestSupported() == SCRPerformanceTestSupport.NotSupported)
				{
					this.UpdateStatusLine(OverallStatusLine, this.GetText(SCRPerformanceTestString.TestNotSupported));
				}
				else
				{
					this._model.CheckPrecondition();
				}
			}
			catch (Exception exc)
			{
				this._errorMessageDisplay.ShowError(exc);
			}
#endif
		}

		/// <summary>
		/// StartTest(), function to call to start the test
		/// </summary>
		public void StartTest()
		{
#if SCRPERFORMANCE_LEFT_OUT // written against the application services layer, a display-update facade and a run-operation thread of the model that exist in no part
			// During application shutdown the test is not started; the display is terminated and
			// exited instead.
			if (!AppServices.Operation.DisplayClosingForApplicationShutdown)
			{
				this._view.Initializing = false;

				// Do not defer updates
				QvFacade.ThrowUpdateEvents((int)DeferUpdate.None);

				this._view.CanExport = false;

				/* Initialize controller operation ID, state */
				this._operationId = SCRPerformanceTestConstants.OperationID;
				// The state is reset before ProcessRunOperation so a rerun always starts from
				// NotRunning and never from a previous Complete.
				this._isRunning = false;
				this._model.CurrentAppState = SCRPerformanceTestState.NotRunning;
				this._view.ExecuteDisplayListOp(true);
				this._view.OnOpCalibrationEnable(true);


				// Kick off the run operation when the test page is displayed.
				this.ProcessRunOperation();
			}
			else
			{
				// Do not defer updates
				QvFacade.ThrowUpdateEvents((int)DeferUpdate.None);

				this.TerminateTest();
				this._view.ExecuterExitPoint();
			}
#else
			// A test the ECM does not support is not started.
			if (this._model.IsTestSupported() == SCRPerformanceTestSupport.NotSupported)
			{
				this.UpdateStatusLine(OverallStatusLine, this.GetText(SCRPerformanceTestString.TestNotSupported));
				return;
			}

			if (this._view.DisplayWarningMessage(this.GetText(SCRPerformanceTestString.StartWarning), this.GetText(SCRPerformanceTestString.WarningHeader)) != DialogResult.OK)
			{
				return;
			}

			// While the ECM does not let the user select the test, it is refused; the readouts the
			// precondition check shows give the ECM's reason.
			if (this._model.CheckPrecondition() == SCRPerformanceTestState.Precondition)
			{
				return;
			}

			this._isRunning = this._model.StartTest() == SCRPerformanceTestState.Running;
#endif
		}

		/// <summary>
		/// StopTest(), function to call to stop the test
		/// </summary>
		public void StopTest()
		{
#if SCRPERFORMANCE_LEFT_OUT // written against the model's SCR pump functions, operation thread and end states, and the view's result and export calls, that exist in no part

			// Stopping the pump runs on its own thread, but Join blocks the caller until
			// StopScrTest returns, so the stop is effectively synchronous.
			if (this._model.SCRPerformanceTestFuns != null)
			{
				System.Threading.Thread StopScr = new System.Threading.Thread(this.StopScrTestThread);
				StopScr.Start();
				StopScr.Join();
			}
			this._view.OnOpCalibrationEnable(true);
			// Stop MD0/MD99/MD1 monitoring
			this._model.StopMonitoring();

			// Mark the run operation as completed to go to the next state.
			this._isRunning = false;

			// Send message to display view

			if (!this._model.IsViewClosing)
			{
				// A positive EndStateError selects the error result view; zero or a negative value
				// shows the normal result.
				if (this._model.EndStateError > 0)
				{
					this._view.StartTestCompletedWithError(this._model.EndState);
				}
				else
				{
					this._view.StartTestResult(this._model.EndState);
				}
			}

			if (!this._view.IsRelated)
			{
				// unwire event handlers to controller
				AppServices.EventManager.UnsubscribeFromOperationEvent((ushort)ModelInterfaceOperation.Ready,
					this.ProcessOnOperationCompleted);
			}

			// Do not defer updates
			QvFacade.ThrowUpdateEvents((int)DeferUpdate.None);

			// Abort the operation thread if it is running
			if (
				!this._model.IsViewClosing
				&&
				this._model.OperationThread != null
				&&
				this._model.OperationThread.IsAlive
			)
			{
				// Abort is skipped while the view is closing so the operation thread can finish
				// and its results can still be exported.
				this._model.OperationThread.Abort();
			}

			// A cancelled run goes back to NotRunning so it can be restarted; any other stop is
			// treated as Complete.
			if (this._model.CurrentAppState == SCRPerformanceTestState.Canceling)
			{
				this._model.CurrentAppState = SCRPerformanceTestState.NotRunning;
			}
			else
			{
				this._model.CurrentAppState = SCRPerformanceTestState.Complete;
			}

			this._view.CanExport = true;
#else
			// A running test is stopped on the ECM; one the ECM has ended keeps its readouts.
			if (this._model.GetCurrentTestState() == SCRPerformanceTestState.Running
				&& this._model.StopTest() == SCRPerformanceTestState.Stopped)
			{
				this.UpdateStatusLine(OverallStatusLine, this.GetText(SCRPerformanceTestString.TestStoppedMsg));
			}

			this._isRunning = false;
#endif
		}

		/// <summary>
		/// Unload (), function to call when page is unloaded
		/// </summary>
		public void Unload()
		{
#if SCRPERFORMANCE_LEFT_OUT // written against the concrete model's events and operation thread and the view's export flag, that exist in no part
			// Export is disabled first because StopTest re-enables it when it finishes.
			this._view.CanExport = false;

			// Stop the test
			this.StopTest();

			try
			{
				if (null != this._model)
				{
					// Unsubscribe model
					(this._model as AftertreatmentSCRPerformanceTestModel).ErrorOccurred -= this.OnModelErrorOccurred;
					(this._model as AftertreatmentSCRPerformanceTestModel).RunOperation -=
						this.ProcessRunOperationCallback;
					(this._model as AftertreatmentSCRPerformanceTestModel).TestStatusUpdated -=
						this.OnModelTestStatusUpdated;
					(this._model as AftertreatmentSCRPerformanceTestModel).NOxOutTestStatusUpdated -=
						this.OnModelNOxOutTestStatusUpdated;
					(this._model as AftertreatmentSCRPerformanceTestModel).NOxInTestStatusUpdated -=
						this.OnModelNOxInTestStatusUpdated;
					(this._model as AftertreatmentSCRPerformanceTestModel).CatalystTestStatusUpdated -=
						this.OnModelCatalystTestStatusUpdated;
					(this._model as AftertreatmentSCRPerformanceTestModel).MonitorDataUpdated -=
					   this.OnMonitorDataUpdatedUpdated;
					(this._model as AftertreatmentSCRPerformanceTestModel).IsPendingChanged -=
					   this.OnModelIsPendingChanged;

					// Abort can raise ThreadAbortException here, which the empty catch swallows.
					if (
						(false == this._model.IsViewClosing)
						&&
						(null != this._model.OperationThread)
						&&
						(this._model.OperationThread.IsAlive)
					)
					{
						this._model.OperationThread.Abort();
					}
				}
			}
			catch
			{
				/* 
				* May encounter ThreadAbortException, do nothing 
				*/
			}

			// The model is cleared before TerminateTest, so the shutdown branch there never runs
			// from Unload because it requires a non-null model.
			this._model = null;
			this.TerminateTest();
#else
			// Stop the test
			this.StopTest();

			if (null != this._model)
			{
				this._model.AbortSilmulatorThread();

				// Unsubscribe model
				this._model.ErrorOccurred -= this.OnModelErrorOccurred;
				this._model.ErrorOccurredInOperation -= this.ProcessRunOperationCallback;
				this._model.SCRPerformanceTestStatusUpdated -= this.OnModelTestStatusUpdated;
				this._model.SCRNOxTestStatusUpdated -= this.OnModelNOxOutTestStatusUpdated;
				this._model.SCRNOxInTestStatusUpdated -= this.OnModelNOxInTestStatusUpdated;
				this._model.SCRCatalystTestStatusUpdated -= this.OnModelCatalystTestStatusUpdated;
				this._model.MonitorUpdated -= this.OnMonitorDataUpdatedUpdated;
				this._model.TestStopped -= this.OnModelTestStopped;
			}

			this._model = null;
#endif
		}

#if SCRPERFORMANCE_LEFT_OUT // the application-shutdown exit goes through the application services layer and the view's related flag, that exist in no part
		private void TerminateTest()
		{
			// Wait for a short time before terminating the test to allow log file to be exported to USB in case of app exit
			// Abort the application only when the display is closing. When the display is closing, the following steps are taken: 
			// 1. stop test is initiated 
			// 2. once the test stop is completed, the presentation is unloaded. 
			// 3. the run operation of the application is completed 
			// 4. the display closing flag is reset 
			// Hence, check to see if the display is closing prior to setting the app state and aborting the display.
			if (!this._view.IsRelated && AppServices.Operation.DisplayClosingForApplicationShutdown && this._model != null)
			{
				this._model.CurrentAppState = SCRPerformanceTestState.NotRunning;
				Thread thread = new Thread(new System.Threading.ThreadStart(this.ExitApplication));
				thread.IsBackground = true;
				thread.Start();
			}
		}
#endif

		#endregion


		#region Private Static Methods

#if SCRPERFORMANCE_LEFT_OUT // the master run operation, SWT field names and failure information: written against the model's test sequence and end states, SCRPerformanceTestStatus members and a parameter display service that exist in no part
		/// <summary>
		/// RunSCRPerformanceTestOperation(), function to run the master 
		/// AftertreatmentSCR performance test operation 
		/// </summary>
		/// <param name="o">test controller</param>
		/// <returns>0 for successful operation</returns>
		private static int RunSCRPerformanceTestOperation(object o)
		{
			int result = SCRPerformanceTestConstants.OperationSuccess;
			AftertreatmentSCRPerformanceTestController testController =
				o as AftertreatmentSCRPerformanceTestController;

			// The test sequence runs only when a model exists; results are sent to the view only
			// if the sequence returns true and the view is not closing.
			if (
				(null != testController._model)
				&&
				(true == testController._model.RunStartTestSequence())
				&&
				(false == testController._model.IsViewClosing)
			)
			{
				// Send message to display view
				if (testController._model.EndStateError > 0)
				{
					testController._view.StartTestCompletedWithError(testController._model.EndState);
				}
				else
				{
					testController._view.StartTestResult(testController._model.EndState);
				}
			}
			// When a model is still present its OperationResult is returned, and the result
			// becomes the model's OperationStatus.
			IAftertreatmentSCRPerformanceTestModel model = testController._model;
			if (null != model)
			{
				result = model.OperationResult;
			}
			return result;
		}

		/// <summary>
		/// GetFieldName(), function to get the field name that corresponds to a particular
		/// value being returned by a SWT algorithm
		/// </summary>
		/// <param name="returnValue">Return value of SWT algorithm</param>
		/// <param name="algorithmType">algorithm type used</param>
		/// <returns>field name corresponding to return value</returns>
		private string GetFieldName(SCRPerformanceTestStatus returnValue, string algorithmType)
		{
			string fieldName = string.Empty;

			switch (returnValue)
			{
				case SCRPerformanceTestStatus.Preconditions:
					fieldName = "PreConditions";
					break;

				case SCRPerformanceTestStatus.PreconditionsFailed:
					fieldName = "PreConditionsFailed";
					break;

				case SCRPerformanceTestStatus.EngineWarmup:
					fieldName = "EngineWarmup";
					break;

				case SCRPerformanceTestStatus.EngineWarmupStatus:
					fieldName = "EngineWarmupStatus";
					break;

				case SCRPerformanceTestStatus.EngineWarmupFailed:
					fieldName = "EngineWarmupFailed";
					break;

				case SCRPerformanceTestStatus.DosingIdle:
					fieldName = "DosingRate";
					break;

				case SCRPerformanceTestStatus.DosingIdleFailed:
					fieldName = "DosingIdleFailure";
					break;

				case SCRPerformanceTestStatus.EngineIdle:
					fieldName = "EngineIdle";
					break;

				case SCRPerformanceTestStatus.EngineIdleStatus:
					fieldName = "EngineIdleStatus";
					break;

				case SCRPerformanceTestStatus.EngineIdleFailed:
					fieldName = "EngineIdleFailed";
					break;

			}

			// Unlisted statuses give an empty field name, so the result is just algorithmType.
			return algorithmType + fieldName;
		}

		private string GetFialureInfo(string resultString, string failureInfo, string paramStr, out string dataStr, out string unitStr)
		{
			dataStr = string.Empty;
			unitStr = string.Empty;

			// The literal "i" and any parameter not present in resultString give empty failure
			// info; paramStr must parse as an integer event ID for Convert.ToInt32.
			if (!string.IsNullOrWhiteSpace(paramStr) && paramStr != "i" && resultString.Contains(paramStr))
			{
				var parameterDisplayInfo = AppServices.ParameterDisplay.GetParameterDisplayInfo(paramStr);
				dataStr = parameterDisplayInfo.ParameterValue;
				unitStr = parameterDisplayInfo.Units;

				if (!string.IsNullOrWhiteSpace(failureInfo))
				{
					// Existing text is kept as a prefix, giving "existing: event text".
					failureInfo += ": ";
				}
				else {
					failureInfo = string.Empty;
				}
				failureInfo += AppServices.ApplicationLocalizedString.GetApplicationEventString(Convert.ToInt32(paramStr));
			}
			else
				failureInfo = string.Empty;

			return failureInfo;
		}
#endif
		#endregion Private Static Methods

		#region Private Methods

		/// <summary>
		/// OnModelErrorOccurred(), callback function on error occurrence
		/// </summary>
		/// <param name="sender">reference to Sender object</param>
		/// <param name="e">reference to event argument</param>
		private void OnModelErrorOccurred(object sender, ErrorOccurredEventArgs e)
		{
			/* Display error message */
			ErrorOccurredEventArgs args = e;
			this._errorMessageDisplay.ShowError(args.Error);
		}

		/// <summary>
		/// ProcessRunOperationCallback(), callback function to process result of RunOperation
		/// </summary>
		/// <param name="sender">reference to Sender object</param>
		/// <param name="e">reference to event argument</param>
		private void ProcessRunOperationCallback(object sender, RunOperationEventArgs e)
		{
#if SCRPERFORMANCE_LEFT_OUT // written against an error object with an error code, the model's operation status and end states and the view's result calls, that exist in no part
			RunOperationEventArgs args = e;

			// A zero OperationStatus is treated as a failure even when no error object is present.
			if ((null != (args as RunOperationEventArgs).Error) || (0 == this._model.OperationStatus))
			{
				/* on failure, display error message in message console and stop test */
				if (this._model.CurrentAppState == SCRPerformanceTestState.Complete)
				{
					if (null != (args as RunOperationEventArgs).Error)
					{
						this._model.EndStateError = (args as RunOperationEventArgs).Error.ErrorCode;
					}
					this._view.StartTestCompletedWithError(this._model.EndState);
				}
				else if (this._model.CurrentAppState == SCRPerformanceTestState.Completed_Paused)
				{
					this._model.CurrentAppState = SCRPerformanceTestState.Paused;
				}
				else
				{
					if (null != (args as RunOperationEventArgs).Error)
					{
						this._view.DisplayErrorMessage((SCRPerformanceTestError)
							(args as RunOperationEventArgs).Error.ErrorCode);
					}
				}

				// A paused run is left running so it can resume; every other failure stops the
				// test.
				if (this._model.CurrentAppState != SCRPerformanceTestState.Paused)
				{
					this.StopTest();
				}
				this._view.ExecuterExitPoint();
			}
			else
			{
				this._view.ExecuteDisplayListOp(false);
			}
#else
			// A failed start or stop is shown in the status area.
			RunOperationEventArgs args = e;
			this.UpdateStatusLine(OverallStatusLine, this.GetText(args.Error == RunOperationEventError.StartOperationFailed
				? SCRPerformanceTestString.STARTCmdFailed
				: SCRPerformanceTestString.STOPCmdFailed));
#endif
		}



		/// <summary>
		/// OnmodelTestStatusUpdated(), call when update status of test change
		/// (was needed since the application is non-related
		//// that the copyValue(whichi is called on an event by the xpression
		/// cannot call the passFailHandler as it does not have
		/// a reference to to Application role.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnModelTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
		{
			TestStatusUpdatedEventArgs args = e as TestStatusUpdatedEventArgs;
			this.UpdateStatusLine(OverallStatusLine, this.GetText(GetStatusString(args.TestStatus)));
		}

		/// <summary>
		/// OnModelNOxOutTestStatusUpdated(), call when update status of NOxOutTest change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnModelNOxOutTestStatusUpdated(object sender, NOxTestStatusUpdatedEventArgs e)
		{
			NOxTestStatusUpdatedEventArgs args = e as NOxTestStatusUpdatedEventArgs;
			this.UpdateStatusLine(NOxOutStatusLine, this.GetText(GetNOxOutStatusString(args.NOxStatus)));
		}

		/// <summary>
		/// OnModelNOxInTestStatusUpdated(), call when update status of NOxInTest change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnModelNOxInTestStatusUpdated(object sender, NOxInTestStatusUpdatedEventArgs e)
		{
			NOxInTestStatusUpdatedEventArgs args = e as NOxInTestStatusUpdatedEventArgs;
			this.UpdateStatusLine(NOxInStatusLine, this.GetText(GetNOxInStatusString(args.NOxInStatus)));
		}

		/// <summary>
		/// OnModelCatalystTestStatusUpdated(), call when update status of CatalystTest change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnModelCatalystTestStatusUpdated(object sender, CatalystTestStatusUpdatedEventArgs e)
		{
			CatalystTestStatusUpdatedEventArgs args = e as CatalystTestStatusUpdatedEventArgs;
			this.UpdateStatusLine(CatalystStatusLine, this.GetText(GetCatalystStatusString(args.CatalystStatus)));
		}

		/// <summary>
		/// OnMonitorDataUpdatedUpdated(), callback function to monitor updates
		/// (was needed since the application is non-related
		/// that the copyValue(which is called on an event by the xpression
		/// cannot call the passFailHandler as it does not have
		/// a reference to to Application role)  
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMonitorDataUpdatedUpdated(object sender, MonitorUpdatedEventArgs e)
		{

			MonitorUpdatedEventArgs args = e as MonitorUpdatedEventArgs;
			// call our ViewForm PasssFailFunction
			this._view.UpdateMonitorGridParameterValue(GetMonitorRow(args.TokenId), args.Status);

		}

#if SCRPERFORMANCE_LEFT_OUT // the model raises no pending change, and the view has no pending display
		/// <summary>
		/// OnModelIsPendingChanged(), call when ispending changed        
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnModelIsPendingChanged(object sender, System.EventArgs e)
		{
			System.EventArgs args = e as System.EventArgs;
			this._view.ModelIsPendingChanged();
		}
#endif

#if SCRPERFORMANCE_LEFT_OUT // the previous-page navigation, the run-operation thread, the SCR pump stop and the CSV export of a sensor serial-number and calibration form (pen-drive lookup, CreateNewLoggerDataCsvFile, STW, CreateNewMonitorDataFile, test parameter lists): written against view, model and application services members that exist in no part
		/// <summary>
		/// OnStopTestRequested (), event function to Stop the test
		/// </summary>
		/// <remarks></remarks>
		private void OnStopTestRequested()
		{
			this.StopTest();
			AppServices.Presentation.PreviousPage();
		}

		/// <summary>
		/// OnPreviousPageRequested (), event function to display previous page
		/// during SCR performance test sequence
		/// </summary>
		/// <remarks></remarks>
		private void OnPreviousPageRequested()
		{
			this.Unload();
			this._view.PreviousPage();
		}

		/// <summary>
		/// ProcessRunOperation(), function to publish RunOperationEvent and call master SWT controller
		/// </summary>
		private void ProcessRunOperation()
		{
			/* Abort the previous operation if there is one */
			if (null != this._model.OperationThread)
			{
				this._model.OperationThread.Abort();
			}
			this._model.OperationThread = new Thread(new System.Threading.ThreadStart(this.ExecuteSCRMasterOperation));
			// A background thread does not keep the process alive when the tool exits.
			this._model.OperationThread.IsBackground = true;
			this._model.OperationThread.Start();
		}

		/// <summary>
		/// ExecuteSCRMasterOperation(), function to execute SCR master operation in a separate thread
		/// </summary>
		private void ExecuteSCRMasterOperation()
		{
			int status = RunSCRPerformanceTestOperation(this);
			IAftertreatmentSCRPerformanceTestModel model = this._model;
			if (null != model)
			{
				model.OperationStatus = status;
			}
		}

		/// <summary>
		/// StopScrTestThread(), function to stop SCRPerformanceTest
		/// by turning off the SCRPump
		/// </summary>
		private void StopScrTestThread()
		{
			this._model.SCRPerformanceTestFuns.StopScrTest();
		}

		/// <summary>
		/// GetExternalFileName, function
		/// called for Get logging data 
		/// for monitor data as csv
		/// </summary>
		public string GetExternalFileName()
		{
			string targets;
			targets = this._model.GetDriveName();

			// With no removable drive found, an empty name is returned and no file is created.
			if (string.IsNullOrEmpty(targets))
			{
				DisplayHelper.Message("Unable to find Pendrive", Torlalor.INSITE.MessageLogger.MessageType.Error, true);
				return string.Empty;
			}

			string fileName = CreateNewLoggerDataCsvFile(targets, "FirmId", "SensorSerialNumber");
			return STW(fileName);
		}

		/// <summary>
		/// ValidateAndSaveLogFile(), function to Validate
		/// the Location and save the log data there
		/// </summary>
		/// <param name="strPath"> string strPath</param>    
		private void ValidateAndSaveLogFile(string strPath)
		{
			if (string.IsNullOrEmpty(strPath))
			{
				this._view.DialogMessage(AppServices.DisplayText.GetErrorString((int)SCRPerformanceTestError.InvalidPDPLogFilePath));
				return;
			}
			if (strPath == null || string.IsNullOrWhiteSpace(strPath))
			{
				this._view.DialogMessage(AppServices.DisplayText.GetErrorString((int)SCRPerformanceTestError.InvalidPDPLogFilePath));
				return;
			}
			string fileName = string.Empty;
			try
			{
				// Sensor Serial Number of Aftertreatee
				fileName = this._appLook.GetString("ASserialSNoPromptext");

				// A backslash is appended so the file is created inside strPath rather than next
				// to it.
				fileName = CreateNewMonitorDataFile(fileName, ",", strPath + "\\");
				FileInfo fileChecker = new FileInfo(fileName);

				// The file's existence after creation decides which message the user sees.
				if (fileChecker.Exists)
				{
					this._view.DialogMessage("File Saved to:" + strPath +"\n");
				}
				else
				{
					this._view.DialogMessage(this._appLook.GetString("LogOnfile"));
				}

			}
			catch
			{
				this._view.DialogMessage("File Saved Failed in:" + strPath);
			}
		}

		/// <summary>
		/// SaveSerialNumberLogFile(), function to Create a 
		/// new File to log the data   
		/// </summary>
		/// <param name="strPath"> string path</param>    
		private void SaveSerialNumberLogFile(string strPath)
		{
			if (string.IsNullOrEmpty(strPath))
			{
				this._view.DialogMessage(AppServices.DisplayText.GetErrorString((int)SCRPerformanceTestError.InvalidPDPLogFilePath));
				return;
			}
			if (strPath == null || string.IsNullOrWhiteSpace(strPath))
			{
				this._view.DialogMessage(AppServices.DisplayText.GetErrorString((int)SCRPerformanceTestError.InvalidPDPLogFilePath));
				return;
			}
			string fileName = string.Empty;
			try
			{
				// Sensor Serial Number of Aftertreatee
				fileName = this._appLook.GetString("ASserialSNoPromptext");

				fileName = CreateNewMonitorDataFile(fileName, ",", strPath + "\\");
				FileInfo fileChecker = new FileInfo(fileName);

				if (fileChecker.Exists)
				{
					this._view.DialogMessage("File Saved to:" + strPath + "\n");
				}
				else
				{
					this._view.DialogMessage(this._appLook.GetString("LogOnfile"));
				}

			}
			catch
			{
				this._view.DialogMessage("File Saved Failed in:" + strPath);
			}
		}


		//For enum related to engine parameters, the column name should be same as enum text
		//instead of the text provieded in the parameters textbox
		private StringBuilder CreateMonitorDataHeader()
		{
			string defaultHeader = this._appLook.GetString("ASTMonitorFileHeader");
			StringBuilder monitorData = new StringBuilder(defaultHeader);

			monitorData.AppendLine();
			// One CSV row is written per test parameter, in the parameter list's order.
			foreach (TestParameter param in this._model.SCRPerformanceTestParameters.ParameterList.Values)
			{
				//For enum related to engine parameters, add value_text instead of Value. value_text is the 
				//same text used in enum.specific to engine/ DPF  parameters (excluding those related to Class and System).
				string errortext = string.IsNullOrEmpty(this._model.SCRPerformanceTestParameters.GetSWParamErrorKey(param.ParameterId)) ? "Failure Message" : AppServices.ApplicationLocalizedString.GetApplicationEventString(Convert.ToInt32(this._model.SCRPerformanceTestParameters.GetSWParamErrorKey(param.ParameterId)));
				// Enum-type engine parameters put the literal Value_Text in the value column so
				// the header matches the enum text.
				if (param.IsEnumRelatedEngineParam)
				{
					monitorData.AppendLine(param.Name + "," + " Value_Text " + "," + param.Units + "," + errortext);
				}
				else
				{
					monitorData.AppendLine(param.ParameterText + "," + param.Value + "," + param.Units + "," + errortext);
				}

			}
			return monitorData;
		}

		private StringBuilder GetMonitorDataHeader()
		{
			StringBuilder monitorData;
			string recordcount = this._model.recordsadded.ToString();

			monitorData = new StringBuilder(
				   "Test Completed at: " + System.DateTime.Now.TimeOfDay + System.Environment.NewLine
				   + "Sensor Serial Number: " + "," + this._view.GetSensorSerialNumber + System.Environment.NewLine
				   + "New Aftertreatment System?: " + "," + this._view.GetPartRadioButton() + System.Environment.NewLine
				   + "Customer Usage: " + "," + this._view.GetUsage + System.Environment.NewLine
				   + "EastCal: " + "," + (this._view.GetCalibData & 1) + System.Environment.NewLine
				   + "EAS Calibration Index: " + "," + this._view.GetEASCalibrationIndex + System.Environment.NewLine
				   + "Total Records in File: " + "," + recordcount + System.Environment.NewLine
				);
			return monitorData;
		}
#endif
		#endregion

		#region Joining the view and the model

		/* The lines of the status area: the test's status, then its intake NOx, outlet NOx and catalyst results */
		private const int OverallStatusLine = 0;
		private const int NOxInStatusLine = 1;
		private const int NOxOutStatusLine = 2;
		private const int CatalystStatusLine = 3;

		private readonly string[] _statusLines = new string[4];

		/* The monitor grid: the row of each monitored token and its name */
		private static readonly (int Row, string Token, SCRPerformanceTestString Name)[] MonitorRows =
		{
			(SCRPerformanceTestConstants.AFTInjectorStatusRow, SCRPerformanceTestTokens.AFTInjectorStatus, SCRPerformanceTestString.AFTInjectorStatus),
			(SCRPerformanceTestConstants.AFTDPFSootLoadRow, SCRPerformanceTestTokens.AFTDPFSootLoad, SCRPerformanceTestString.AFTDPFSootLoad),
			(SCRPerformanceTestConstants.AFTDPFIntakeTemperatureRow, SCRPerformanceTestTokens.AFTDPFIntakeTemperature, SCRPerformanceTestString.AFTDPFIntakeTemperature),
			(SCRPerformanceTestConstants.AFTIntakeNOxRow, SCRPerformanceTestTokens.AFTIntakeNOx, SCRPerformanceTestString.AFTIntakeNOx),
			(SCRPerformanceTestConstants.AFTSCROutletTemperatureRow, SCRPerformanceTestTokens.AFTSCROutletTemperature, SCRPerformanceTestString.AFTSCROutletTemperature),
			(SCRPerformanceTestConstants.AFTSCRIntakeTemperatureRow, SCRPerformanceTestTokens.AFTSCRIntakeTemperature, SCRPerformanceTestString.AFTSCRIntakeTemperature),
			(SCRPerformanceTestConstants.AFTOutletNOxRow, SCRPerformanceTestTokens.AFTOutletNOx, SCRPerformanceTestString.AFTOutletNOx),
			(SCRPerformanceTestConstants.AFTDOCIntakeTemperatureRow, SCRPerformanceTestTokens.AFTDOCIntakeTemperature, SCRPerformanceTestString.AFTDOCIntakeTemperature),
			(SCRPerformanceTestConstants.BarometricAirPressureRow, SCRPerformanceTestTokens.BarometricAirPressure, SCRPerformanceTestString.BarometricAirPressure),
			(SCRPerformanceTestConstants.ExhaustVolumetricFlowrateRow, SCRPerformanceTestTokens.ExhaustVolumetricFlowrate, SCRPerformanceTestString.ExhaustVolumetricFlowrate),
			(SCRPerformanceTestConstants.OEMAmbientAirTemperatureRow, SCRPerformanceTestTokens.OEMAmbientAirTemperature, SCRPerformanceTestString.OEMAmbientAirTemperature)
		};

		/// <summary>
		/// The host asks whether the test runs.
		/// </summary>
		private bool IsTestActive()
		{
			return null != this._model && this._model.GetCurrentTestState() == SCRPerformanceTestState.Running;
		}

		/// <summary>
		/// The host may leave the page once the test does not run.
		/// </summary>
		private bool CanExitTest()
		{
			return !this.IsTestActive();
		}

		/// <summary>
		/// OnModelTestStopped(), call when the test has completed or stopped
		/// </summary>
		private void OnModelTestStopped(object sender, System.EventArgs e)
		{
			this._isRunning = false;
		}

		/// <summary>
		/// The text of a string of the test, from its resources.
		/// </summary>
		private string GetText(SCRPerformanceTestString text)
		{
			return this._appLook.GetLocalizedString(text.ToString());
		}

		/// <summary>
		/// Shows a line of the status area; the others stay as they are.
		/// </summary>
		private void UpdateStatusLine(int line, string text)
		{
			lock (this._statusLines)
			{
				this._statusLines[line] = text;
				this._view.UpdateStatusArea(string.Join(Environment.NewLine, Array.FindAll(this._statusLines, shown => null != shown)));
			}
		}

		private static int GetMonitorRow(string tokenId)
		{
			foreach (var monitor in MonitorRows)
			{
				if (monitor.Token == tokenId)
				{
					return monitor.Row;
				}
			}
			return SCRPerformanceTestConstants.HeaderRow;
		}

		/// <summary>
		/// The string of a test status: the strings follow the status names, not their numbers.
		/// </summary>
		private static SCRPerformanceTestString GetStatusString(SCRPerformanceTestStatus status)
		{
			SCRPerformanceTestString text;
			if (status == SCRPerformanceTestStatus.INACTIVE)
			{
				return SCRPerformanceTestString.SCRPerformanceTestStopped;
			}
			if (status == SCRPerformanceTestStatus.ECM_PROHIBITED)
			{
				return SCRPerformanceTestString.SCRPerformanceStatus_ECMProhibited;
			}
			return Enum.TryParse("SCRPerformanceStatus_" + status, out text) ? text : SCRPerformanceTestString.NA;
		}

		private static SCRPerformanceTestString GetNOxOutStatusString(NOxOutTestStatus status)
		{
			SCRPerformanceTestString text;
			return Enum.TryParse("NOxStatus_" + status, out text) ? text : SCRPerformanceTestString.NA;
		}

		private static SCRPerformanceTestString GetCatalystStatusString(SCRCatalystPerforamnceStatus status)
		{
			SCRPerformanceTestString text;
			return Enum.TryParse("CatalystStatus_" + status, out text) ? text : SCRPerformanceTestString.NA;
		}

		/// <summary>
		/// The intake NOx strings run in the order of NOxInTestStatus, from NOxInStatus_FAIL.
		/// </summary>
		private static SCRPerformanceTestString GetNOxInStatusString(NOxInTestStatus status)
		{
			return status >= NOxInTestStatus._SCR_COMPLETE_FAIL && status <= NOxInTestStatus._SCR_NOT_SUPPORTED
				? (SCRPerformanceTestString)((int)status + (int)SCRPerformanceTestString.NOxInStatus_FAIL)
				: SCRPerformanceTestString.NA;
		}

		#endregion
	}
}
