namespace Torlalor.INSITE.AddIns.CSS.Helper;

/// <summary>
/// None means nothing was picked, while Default leaves the choice to the add-in.
/// </summary>
public enum CSSRequestSelected
{
	None,
	FirstCSSRequest,
	SecondCSSRequest,
	/// <summary>No selection occurs between 1st and 2nd CSS Request. The AddIn determines the selection</summary>
	Default
}
