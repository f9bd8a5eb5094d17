using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest
{
	/// <summary>
	/// Presenter contract that connects the view to the model.
	/// </summary>
	public interface ITestPresenter
	{
		/// <summary>
		/// The kernel and error display are passed as untyped objects.
		/// </summary>
		void Init(string regKeyPath, object errorDisplayValue, object kernel);

		void LoadUIPage();

		void SetModel(ITestModel testModel);

		void Unload();

		void StartTest();

		void StopTest();

		void TestCompleted();

		void UpdateInstructionArea();

		/// <summary>
		/// A request of the page: Active starts the test, Idle stops it.
		/// </summary>
		void ProcessEvent(TestState testState);
	}
}
