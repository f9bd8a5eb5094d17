/*
 * Identifiers for UI text; None is 0 and the rest count up from 100, so MenuBarSendToCSS is 100
 * and RecommndedAction is 117, and inserting a member shifts every later value.
 */
namespace Torlalor.INSITE.AddIns.CSS.Helper;

public enum StringIdProvider
{
	None,
	MenuBarSendToCSS = 100,
	CSSRequestSelectorDialogTitle,
	CSSRequestSelectorGroupTitle,
	CSSRequestSelectorJobIDPrefix,
	CSSRequestSelectorCustomerNamePrefix,
	CSSRequestSelectorTechnicianIDPrefix,
	CSSRequestNoneText,
	OKButtonCaption,
	CSSRequestSuccessMessage,
	CSSRequestFailMessage,
	CSSRequestInvalidMessage,
	CSSMenuItemPrioritizedFaultCodes,
	CSSServiceStartFailed,
	PredectiveServiceCaption,
	DSID,
	ComponentName,
	DaysToFailure,
	RecommndedAction
}
