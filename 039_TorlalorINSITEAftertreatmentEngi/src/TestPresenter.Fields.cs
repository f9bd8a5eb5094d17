/*
 * Keeps the presenter's links to its view, model, string provider, event publisher and error
 * display. The constructor wires the view's events, so the view drives the rest: SetModel attaches
 * the model and Initialize runs Init.
 */
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
	public partial class TestPresenter : ITestPresenter
	{
		private ITestView _testView;

		private ITestModel _testModel;

		/// <summary>
		/// Created in Init over TestResources; GetText reads from it.
		/// </summary>
		private Torlalor.INSITE.CNL.Localization.ILocalizedStringProvider _localizedStringProvider;

		/// <summary>
		/// Holds the registry key path string passed to Init.
		/// </summary>
		private object RegKeyPath;

		/// <summary>
		/// Created in Init; it publishes ModuleStart and, after a pass, the verification message.
		/// </summary>
		private Torlalor.INSITE.CNL.Events.IEventPublisher _eventPublisher;

		/// <summary>
		/// Cast from Init's argument, so a value of another type throws InvalidCastException there.
		/// </summary>
		private Torlalor.INSITE.CNL.Errors.IErrorDisplay _errorDisplay;

		/// <summary>
		/// Set by CheckPreCheck.
		/// </summary>
		private bool _isPreCheckSuccess;

		/// <summary>
		/// The presenter of the view: it follows the view's events from now on.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TestPresenter(ITestView testView)
		{
			_testView = testView;
			// SetModel must be raised before LoadUIPage, Unload or a stop, because those use
			// _testModel without a null check.
			_testView.SetModel += OnSetModel;
			_testView.Initialize += OnInit;
			_testView.LoadUIPage += (sender, e) => LoadUIPage();
			_testView.UnloadUIPage += (sender, e) => Unload();
			_testView.OnStartTest += OnStartTestClick;
			_testView.OnStopTest += (sender, e) => StopTest();
			// With no model the test counts as inactive and exit is allowed; a Running model gives
			// active true and exit false.
			_testView.TestActiveRequested += (sender, e) => e.RequestStatus = _testModel != null && _testModel.CurrentTestState == TestState.Running;
			_testView.CanExitRequested += (sender, e) => e.RequestStatus = _testModel == null || _testModel.CurrentTestState != TestState.Running;
		}
	}
}
