/*
 * Internal keys for the screen's text: title, subtitle, instructions, headers, status messages,
 * drop-down entries, button and grid column headers; None is 0.
 */
namespace Torlalor.INSITE.CylinderBankCutoutTest;

internal enum TestString
{
	None,
	Title,
	Subtitle,
	Instructions,
	TestNotSupported,
	StatusHeader,
	MonitorsHeader,
	InstructionsHeader,
	TestRunning,
	TestStopped,
	NoEngineSpeed,
	ActiveFault,
	MachineIsInGear,
	DropDownCylinderBank1,
	DropDownCylinderBank2,
	DropDownColdEngineCylinderCutOut,
	DropDownDeactivateCutOut,
	ShowButton,
	TestInvalidState,
	InputGroupBoxName,
	MonitorHeaderParameter,
	MonitorHeaderValue,
	MonitorHeaderUnits
}
