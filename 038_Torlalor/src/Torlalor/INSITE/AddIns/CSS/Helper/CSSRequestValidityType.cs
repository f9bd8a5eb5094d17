/*
 * Outcome of checking a CSS request: valid, bad job ID, or bad arguments.
 */
namespace Torlalor.INSITE.AddIns.CSS.Helper;

public enum CSSRequestValidityType
{
	ValidCSSRequest,
	InvalidJobId,
	InvalidArguments
}
