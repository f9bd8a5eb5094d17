using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
	public partial class TestPresenter : ITestPresenter
	{
		private ITestView _testView;

		private ITestModel _testModel;

		private Torlalor.INSITE.CNL.Localization.ILocalizedStringProvider _localizedStringProvider;

		/// <summary>
		/// Held as object although Init assigns a string.
		/// </summary>
		private object RegKeyPath;

		private Torlalor.INSITE.CNL.Events.IEventPublisher _eventPublisher;

		private Torlalor.INSITE.CNL.Errors.IErrorDisplay _errorDisplay;

		/// <summary>
		/// Not set within this file.
		/// </summary>
		private bool _isPreCheckSuccess;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TestPresenter(ITestView testView)
		{
			_testView = testView;
		}
	}
}
