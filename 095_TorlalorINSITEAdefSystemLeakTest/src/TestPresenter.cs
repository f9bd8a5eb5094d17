/*
 * Runs the leak test from the presenter side. It wires view and model events through an event
 * publisher and checks whether the test is enabled by polling a performance-check parameter.
 * Before queuing a test it validates the measured default pressure and the model's pretest
 * validation. When the test is stopped, times out or the machine is not primed, it moves to a
 * fresh ConclusionState and exports the results. m_currentState, testStatusCode and
 * isTestStartedAutomated are shared across these paths. LoadUIPage needs the publisher that Init
 * creates and the model from SetModel, and Unload detaches the handlers before dropping the view
 * and model.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.CSSHelperComponent;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Text;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.Events;

namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
	public partial class TestPresenter : ITestPresenter
	{
		#region Fields

		private ITestView m_testView;
		private ITestModel m_testModel;
		private ILocalizedStringProvider m_stringProvider;
		private Object m_kernel = new object();
		private IEventPublisher m_eventPublisher;
		private IErrorDisplay m_errorDisplay = new ErrorDisplayWindow();
		/// <summary>
		/// Last status set by StartTest, by the model's TestValidation or by an error event; it is
		/// also passed to EngineDetailsAppend when the vehicle details are built.
		/// </summary>
		private TestStatus testStatusCode;
		private bool isThreadStopped;
		private string m_defPressure;

		#endregion

		#region Init Methods

		/// <summary>
		/// Fetches the kernel at once; the view-taking constructor does not, so there m_kernel
		/// keeps its initial plain object until Init calls GetKernel.
		/// </summary>
		public TestPresenter()
		{
			m_kernel = this.GetKernel();
		}

		public TestPresenter(ITestView testView)
		{
			this.m_testView = testView;
		}

		#endregion

		#region Test Methods

		/// <summary>
		/// Any exception while reading the enable parameter, including a read value that cannot be
		/// converted to int, is reported as not supported instead of being thrown.
		/// </summary>
		public bool IsTestSupported()
		{
			try
			{
				return IsTestEnabled();
			}
			catch
			{
				return false;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Makes numberOfRetries + 1 reads because the loop bound is inclusive. For example, 2
		/// retries give reads at i = 0, 1 and 2, returning true on the first read equal to
		/// TestIsEnabled (1) and false if none match.
		/// </summary>
		private bool IsTestEnabled()
		{
			int numberOfRetries = PerformanceCheckReadRetries(TestTokens.TestEnable);

			for (int i = 0; i <= numberOfRetries; i++)
			{

				if (Convert.ToInt32(PerformanceCheckRead(TestTokens.TestEnable), CultureInfo.CurrentCulture) == TestConstants.TestIsEnabled)
				{				
					return true;
				}
			}
			return false;
		}
	

		#endregion

		public void SetModel(ITestModel testModel)
		{
			this.m_testModel = testModel;
		}

		#region Implement methods of ITestPresenter interface

		/// <summary>
		/// Both subscribe methods call m_eventPublisher, which Init creates, and pass m_testModel,
		/// so SetModel and Init have to run before this.
		/// </summary>
		public void LoadUIPage()
		{
			this.SubscribeTestViewEvents();
			this.SubscribeTestModelEvents();
		}

		/// <summary>
		/// The kernel argument only goes to the string-provider factory, while m_kernel comes from
		/// GetKernel. The state machine starts at UserAndPretestValidation after the alarm and
		/// Calculatedifference are cleared.
		/// </summary>
		public void Init(string regKeyPath, object errorDisplayValue, object kernel)
		{
			
			this.m_kernel = this.GetKernel();
			this.m_eventPublisher = new EventPublisher();
			this.m_stringProvider = (ILocalizedStringProvider)ObjectFactory.CreateInstance(CreatableTypes.LocalizedStringProvider, kernel);
			this.m_notificationHelper.ExcuteNotificationDelegate(DelegateFunctions.InitLocalizedString);
			this.SetToDiplayAlarm(false);
			this.Calculatedifference = false;
			this.SetTestStateTransition(TestState.UserAndPretestValidation);

		}

		/// <summary>
		/// True only when CheckToExecuteIt is false and CalculatedDefPressure lies inside the
		/// inclusive tolerance range. For example, with bounds 10 and 20, a value of 20 passes and
		/// 20.1 fails.
		/// </summary>
		private bool ToPerformDefaultPressureCalculation()
		{
			double lowerToleranceRange, upperToleranceRange;
			bool flag = false;

			lowerToleranceRange = DefaultPressureLowerRange();
			upperToleranceRange = DefaultPressureUpperRange();
			if (!CheckToExecuteIt)
			{

				if (this.CalculatedDefPressure >= lowerToleranceRange && this.CalculatedDefPressure <= upperToleranceRange)
					flag = true;
			}
			return flag;
		}

		#endregion

		/// <summary>
		/// Rejects the test if the default pressure is out of range or if the model's
		/// TestValidation sets Fail. A manual run then shows a localized error, while an automated
		/// run closes the cached view and clears the alarm. Only when both checks pass is the
		/// automated flag reset and Queued published.
		/// </summary>
		public void StartTest()
		{
			
			// The service result is converted to int before it is published, so a result that
			// cannot be converted throws out of StartTest.
			this.OnMonitorUpdateEvent(new MonitorUpdatedEventArgs(Convert.ToInt32(this.GetKernel().Service(CustomServiceTypes.DeviceControlService, ServiceMethodTypes.QueryValue, TestTokens.DefPressure, TestConstants.DefPressureParam))));
			this.WriteToLog(this.m_defPressure, MessageType.Info);
			if (!this.ToPerformDefaultPressureCalculation())
			{
				testStatusCode = TestStatus.Fail;
				this.OnTestStatusUpdateEvent(new TestStatusUpdatedEventArgs(testStatusCode));

                if (!isTestStartedAutomated)
					ErrorBuilder(this.m_stringProvider.GetLocalizedString(TestConstants.DefaultPressureValueError));
				else
				{
					((ITestView)(AddInViewCache.GetAddInView(AdefSystemLeakTestVer2.TestConstants.ViewguidID))).CloseTest();
                    SetToDiplayAlarm(false);
				}

				return;

			}
			// TestValidation writes its verdict into testStatusCode through the ref argument and
			// returns text for the log; the check below reads that updated value.
			this.WriteToLog(this.m_testModel.TestValidation(ref testStatusCode), MessageType.Info);
			if (testStatusCode == TestStatus.Fail)
			{
				this.OnTestStatusUpdateEvent(new TestStatusUpdatedEventArgs(testStatusCode));

				if (!isTestStartedAutomated)
					ErrorBuilder(this.m_stringProvider.GetLocalizedString(TestConstants.InvalidApplicationMessage));
				else
				{
					((ITestView)(AddInViewCache.GetAddInView(AdefSystemLeakTestVer2.TestConstants.ViewguidID))).CloseTest();
                    SetToDiplayAlarm(false);
				}
				return;
			}
			// Cleared only on success, so a failed automated start leaves the flag set for the
			// next StartTest.
			isTestStartedAutomated = false;
			TestStatus queuedStatus = TestStatus.Queued;
			this.OnTestStatusUpdateEvent(new TestStatusUpdatedEventArgs(queuedStatus));
		}

		/// <summary>
		/// Unlike TimeCompleted, this logs the stop and sets Calculatedifference before concluding.
		/// Both then run ConclusionState with true and export, and OnMachineNotPrimedEvent does the
		/// same with false.
		/// </summary>
		public void StopTest()
		{
			this.WriteToLog(this.m_ResourceMessageList.GetString(AdefSystemLeakTestVer2.TestConstants.StopTest), MessageType.Info);
			Calculatedifference = true;
			m_currentState = new ConclusionState() { TestModel = this.m_testModel };
			this.m_currentState.ExecuteState(true);
			this.ExportTestResult();
		}

		public void TimeCompleted()
		{
			m_currentState = new ConclusionState() { TestModel = this.m_testModel };
			this.m_currentState.ExecuteState(true);
			this.ExportTestResult();
		}

		/// <summary>
		/// Settles the doser and the UI by current state while the view is still attached.
		/// FillingState with a non-idle doser publishes Idle. The setup states re-enable the
		/// controls. ConclusionState with a non-idle doser publishes Idle, closes the view and
		/// clears the alarm.
		/// </summary>
		public void Unload()
		{
            ((ITestView)(AddInViewCache.GetAddInView(AdefSystemLeakTestVer2.TestConstants.ViewguidID))).DisableTimer();
			if (this.m_currentState is FillingState && SystemStateHelper.DoserStateInfo != DoserState.Idle)
			{
				this.Calculatedifference = true;
				DoserStateInfo = DoserState.Idle;
				this.OnTestDoserStateUpdatedEvent(new TestDoserStateUpdatedEventArgs(DoserStateInfo));
			}
			else if (this.m_currentState is PreFillState || this.m_currentState is PreValidationState || this.m_currentState is UserSelectionState || this.m_currentState is SystemValidationState || this.m_currentState is PostFillState)
			{
				this.m_testView.ControlActions(true);
			}
			else if (this.m_currentState is ConclusionState)
			{
				if (SystemStateHelper.DoserStateInfo != DoserState.Idle)
				{
					this.OnTestDoserStateUpdatedEvent(new TestDoserStateUpdatedEventArgs(DoserState.Idle));
					((ITestView)(AddInViewCache.GetAddInView(AdefSystemLeakTestVer2.TestConstants.ViewguidID))).CloseTest();
                    SetToDiplayAlarm(false);
				}
			}
			// Handlers are removed while the references are still set, because the unsubscribe
			// calls pass m_testView and m_testModel.
			if (this.m_testView != null)
			{
				this.UnsubscribeTestViewEvents();
				this.m_testView = null;
			}
			if (this.m_testModel != null)
			{
				this.UnsubscribeTestModelEvent();
				this.m_testModel = null;
			}
		}

		#region Private Methods

		/// <summary>
		/// Any model error fails the test: it publishes Fail, shows the error text and tells the
		/// view the test is complete.
		/// </summary>
		private void OnErrorOccurredEvent(object o, ErrorOccurredEventArgs s)
		{
			
			TestError testError = s.Error;
			this.testStatusCode = TestStatus.Fail;
			this.OnTestStatusUpdateEvent(new TestStatusUpdatedEventArgs(this.testStatusCode));
			this.ErrorBuilder(testError.ErrorMessage);
			this.m_testView.TestCompleted();
		}

		private void OnRunOperationCompleted(object o, RunOperationEventArgs s)
		{
			
            ((ITestView)(AddInViewCache.GetAddInView(AdefSystemLeakTestVer2.TestConstants.ViewguidID))).Close();
            SetToDiplayAlarm(false);
        }

		private void OnTestDoserStateUpdate(object o, TestDoserStateUpdatedEventArgs s)
		{
			if (m_doserState != s.State)
			{
				if (m_currentState != null || m_currentState is PreValidationState || m_currentState is PostFillState)
					DoserStateHelper.SetDoserState(s.State, m_ResourceMessageList);
			}
		}

		/// <summary>
		/// Applies a status only when it differs from m_testStatus, so repeated identical updates
		/// leave the display alone.
		/// </summary>
		private void OnTestStatusUpdate(object o, TestStatusUpdatedEventArgs s)
		{
			if (m_testStatus != s.TestStatus)
			{
				StatusHelper.SetStatus(s.TestStatus, m_ResourceMessageList);
			}
		}

		/// <summary>
		/// Writes counts into row 0, column 1 of the monitor grid only when they are below
		/// RetryCount and differ from m_CountsCurrentValue; for example, with a current value of 5,
		/// another 5 is skipped.
		/// </summary>
		private void OnTestMonitorUpdate(object o, MonitorUpdatedEventArgs s)
		{
			if (s.Counts < TestConstants.RetryCount && m_CountsCurrentValue != s.Counts)
				WriteValue(m_testView, s.Counts.ToString(m_culture), TestConstants.MonitorGridRowIndex, TestConstants.ValueColumnIndex);
		}

		private void OnMachineNotPrimedEvent(object o, System.EventArgs s)
		{
			this.WriteToLog(this.m_ResourceMessageList.GetString(AdefSystemLeakTestVer2.TestConstants.TestStopped), MessageType.Info);
			m_currentState = new ConclusionState() { TestModel = this.m_testModel };
			m_currentState.ExecuteState(false);
			this.ExportTestResult();
		}

		private void UnsubscribeTestModelEvent()
		{
			this.m_eventPublisher.Unsubscribe(this.m_testModel, this.OnTestMonitorUpdate);
			this.m_eventPublisher.Unsubscribe(this.m_testModel, this.OnTestStatusUpdate);
			this.m_eventPublisher.Unsubscribe(this.m_testModel, this.OnMachineNotPrimedEvent);
			this.m_eventPublisher.Unsubscribe(this.m_testModel, this.OnRunOperationCompleted);
			this.m_eventPublisher.Unsubscribe(this.m_testModel, this.OnErrorOccurredEvent);
		}

		/// <summary>
		/// The doser-state handler is attached to m_testModel here, not to the view.
		/// </summary>
		private void SubscribeTestViewEvents()
		{
			this.m_eventPublisher.Subscribe(this.m_testView, this.OnTestClick);
			this.m_eventPublisher.Subscribe(this.m_testModel, this.OnTestDoserStateUpdate);
		}

		private void SubscribeTestModelEvents()
		{
			this.m_eventPublisher.Subscribe(this.m_testModel, this.OnTestMonitorUpdate);
			this.m_eventPublisher.Subscribe(this.m_testModel, this.OnTestStatusUpdate);
			this.m_eventPublisher.Subscribe(this.m_testModel, this.OnMachineNotPrimedEvent);
			this.m_eventPublisher.Subscribe(this.m_testModel, this.OnRunOperationCompleted);
			this.m_eventPublisher.Subscribe(this.m_testModel, this.OnErrorOccurredEvent);
		}

		/// <summary>
		/// The explicit cast throws InvalidCastException if the factory returns a strategy of
		/// another type.
		/// </summary>
		private int PerformanceCheckReadRetries(string paramName)
		{
			return ((PerformanceCheckReadRetriesStrategy)(m_StrategyFactory.GetStrategy(StrategyType.PerformanceCheckReadRetriesStrategy))).PerformanceCheckReadRetries(paramName);
		}

		/// <summary>
		/// Builds the vehicle-details text from the project stream and sets the sts fields along
		/// the way. It returns null on any exception, an empty builder after logging and showing an
		/// error if either XML file is missing, and otherwise the result of EngineDetailsAppend.
		/// </summary>
		private StringBuilder VehicleDetailsreadfromstream()
		{
			StreamReader obj = null;
			StringBuilder EngineDetails;
			StringBuilder sb = new StringBuilder();
			try
			{
				obj = new StreamReader((string)m_ecmservicesapi.GetCanonicalStreams().GetProperty(Torlalor.INSITE.Kernel.ECMServicesAPI.ECMServicesConstants.StreamProject));
				EngineDetails = new StringBuilder();
				{
					string s;
					// Each line gets a trailing comma so that lines and their fields split into
					// one flat array; for example, lines "a,b" and "c" give "a,b,c," and the
					// elements a, b, c and an empty last one.
					while ((s = obj.ReadLine()) != null)
					{
						sb.Append(s).Append(AdefSystemLeakTestVer2.TestConstants.Comma);
					}
					string[] array = sb.ToString().Split(AdefSystemLeakTestVer2.TestConstants.Comma.ToCharArray());
					int ECMCode, SystemSerialNumber, EngineRuntime, EngineDistance;
					// The libraries folder is the registry value plus one more Libraries segment,
					// and both XML files must exist there before any mapping is done.
					string filepath = Path.Combine(UserRegistryProvider.GetRegPath("SOFTWARE\\Torlalor\\Valnero\\INSITE\\6.0\\System\\Kernel\\CS\\Paths", "Libraries"), "Libraries");
					if (System.IO.File.Exists(filepath + "\\ADEF_654_Leak_Check_ATT_2.xml"))
					{
						if (System.IO.File.Exists(filepath + "\\Mapped_Parameters_ADEF_ATT_2.xml"))
						{
							ECMCode = FindMappingParameter(filepath + "\\ADEF_654_Leak_Check_ATT_2.xml", filepath + "\\Mapped_Parameters_ADEF_ATT_2.xml", AdefSystemLeakTestVer2.TestConstants.ECMCode);
							SystemSerialNumber = FindMappingParameter(filepath + "\\ADEF_654_Leak_Check_ATT_2.xml", filepath + "\\Mapped_Parameters_ADEF_ATT_2.xml", AdefSystemLeakTestVer2.TestConstants.SystemSerialNumber);
							EngineRuntime = FindMappingParameter(filepath + "\\ADEF_654_Leak_Check_ATT_2.xml", filepath + "\\Mapped_Parameters_ADEF_ATT_2.xml", AdefSystemLeakTestVer2.TestConstants.EngineRuntime);
							EngineDistance = FindMappingParameter(filepath + "\\ADEF_654_Leak_Check_ATT_2.xml", filepath + "\\Mapped_Parameters_ADEF_ATT_2.xml", AdefSystemLeakTestVer2.TestConstants.EngineDistance);
							// Matching is by substring of the mapped number, so a mapped 12 also
							// matches "3125". Because of the else-if order, an element matching
							// ECMCode is never tested against the other three, and later matches
							// overwrite earlier ones.
							for (int i = 0; i < array.Length; i++)
							{

								if (array[i].Contains(Convert.ToString(ECMCode, CultureInfo.InvariantCulture)))
								{
									stsECMCode = array[i].Replace("\n", string.Empty);
								}
								else if (array[i].Contains(Convert.ToString(SystemSerialNumber, CultureInfo.InvariantCulture)))
								{
									stsSystemSerialNumber = array[i].Replace("\n", string.Empty);
								}
								else if (array[i].Contains(Convert.ToString(EngineRuntime, CultureInfo.InvariantCulture)))
								{
									stsEngineRuntime = array[i].Replace("\n", string.Empty);
								}
								else if (array[i].Contains(Convert.ToString(EngineDistance, CultureInfo.InvariantCulture)))
								{
									stsEngineDistance = (array[i].Replace("\n", string.Empty));
								}


							}
							EngineDetails = EngineDetailsAppend(testStatusCode);

						}
						else
						{
							string MappedXmlNotFoundmsg;
							this.WriteToLog(AdefSystemLeakTestVer2.TestConstants.MappedParameterMessage, MessageType.Error);
							MappedXmlNotFoundmsg = this.m_stringProvider.GetLocalizedString(AdefSystemLeakTestVer2.TestConstants.MappedParameterMessage);
							ErrorBuilder(MappedXmlNotFoundmsg);
						}
					}
					else
					{
						string AdefXmlNotFoundmsg;
						this.WriteToLog(AdefSystemLeakTestVer2.TestConstants.AdefParameterMessage, MessageType.Error);
						AdefXmlNotFoundmsg = this.m_stringProvider.GetLocalizedString(AdefSystemLeakTestVer2.TestConstants.AdefParameterMessage);
						ErrorBuilder(AdefXmlNotFoundmsg);
					}
				}
			}

			catch (Exception ex)
			{
				// The finally block still disposes the reader when this path returns null.
				return null;
			}
			finally
			{
				if (obj != null)
					obj.Dispose();
			}
			return EngineDetails;
		}
		#endregion

	}
}
