/*
 * Declares a WinForms view contract. Its events carry user actions and lifecycle calls out to
 * whoever subscribes, and its methods let that subscriber set titles, status text, caution and
 * warning messages, the bank combo box and a monitor grid. The two Func<bool> events let the view
 * ask whether the test is active or may exit.
 */
using System;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.CylinderBankCutoutTest;

public interface ITestView
{
	event Func<bool> ExecuteCallbackForCanExitTest;

	event Func<bool> ExecuteCallbackForIsTestActive;

	event Action OnStartTest;

	event Action OnStopTest;

	event Action LoadUIPage;

	event Action Unload;

	event Action<ITestModel> SetModel;

	event Action<string, IErrorDisplay, object> OnInit;

	void UpdateStatusArea(string status);

	void InitializeUI(string statusHeader, string monitorsHeader, string inputGroupBoxName, string monitorHeaderParameter, string monitorHeaderValue, string monitorHeaderUnits);

	void SetTitle(string title);

	void SetSubtitle(string subTitle);

	void DisplayCautionMessage(string cautionMessage, string cautionMessageHeader);

	BankSelectedForCutout GetSelectedBank();

	void EnableDisableComboBox(bool inputAreaComboxStatus);

	DialogResult DisplayWarningMessage(string startWarning, string warningHeader);

	/// <summary>
	/// Grid rows are addressed by index, so UpdateMonitorGridParameterValue should reuse the row
	/// number given here.
	/// </summary>
	void PopulateMonitorGrid(int row, string displayName, string unit, string value);

	void UpdateMonitorGridParameterValue(int row, string value);

	void PopulateComboBox(string displayName);
}
