/*
 * Contract for the presenter, which gets a registry key path, error display value and kernel
 * through Init, and its model through SetModel.
 */
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.AFTDPFDeepCleanRegenerationTest
{
	public interface IAFTDPFDeepCleanRegenerationTestPresenter
	{
		void StartTest();

		void StopTest();

		void Init(string regKeyPath, object errorDisplayValue, object kernel);

		void LoadUIPage();

		void SetModel(IAFTDPFDeepCleanRegenerationTestModel testModel);

		void Unload();
		bool IsSimulatorConnection { get; }
		void AbortSilmulatorThread();
	}
}
