/*
 * Declares the model side of the test: precondition checks for the deactivate and mask-override
 * cutouts, start and stop for a selected bank, and lookups for parameter display info and token
 * values. Results flow back through events carrying test status, both precondition statuses,
 * monitor updates, general and per-operation errors, and a plain test-stopped signal.
 */
using System;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.JALNOTEC.CylinderBankCutoutTest;

namespace Torlalor.INSITE.CylinderBankCutoutTest;

public interface ITestModel
{
	CylinderCutoutDeactivateTestStatus CheckPreconditionForDeactivateCutout();

	CylinderCutoutMaskOverrideTestStatus CheckPreconditionForMaskCutout();

	/// <summary>
	/// Returns a TestState, so a failed start or stop can come back as OperationFailed rather than
	/// Running or Stopped.
	/// </summary>
	TestState StartTest(BankSelectedForCutout selectedBank);

	TestState StopTest(BankSelectedForCutout selectedBank);

	ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

	TestState GetCurrentTestState();

	string GetDisplayValue(string tokenId);

	event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

	event EventHandler<DeactivateTestStatusUpdatedEventArgs> DeactivateTestStatusUpdated;

	event EventHandler<MaskOverrideStatusUpdatedEventArgs> MaskOverrideStatusUpdated;

	event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

	event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

	event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

	event EventHandler TestStopped;
}
