/*
 * Two states: still waiting for a request, or one available.
 */
namespace Torlalor.INSITE.AddIns.CSS.Helper;

public enum CSSRequestState
{
	WaitingForRequest,
	CSSRequestAvailable,
}
