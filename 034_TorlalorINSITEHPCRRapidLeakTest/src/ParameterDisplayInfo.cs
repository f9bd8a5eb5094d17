/*
 * Pairs a parameter's display name with its unit; the presenter fills the monitor grid rows and
 * the export file's engine detail rows from it.
 */
namespace Torlalor.INSITE.HPCRRapidLeakTest;

public struct ParameterDisplayInfo
{
	private string displayName;

	private string displayUnit;

	public string DisplayName
	{
		get
		{
			return displayName;
		}
	}

	public string DisplayUnit
	{
		get
		{
			return displayUnit;
		}
	}

	public ParameterDisplayInfo(string displayName, string displayUnits)
	{
		this.displayName = displayName;
		displayUnit = displayUnits;
	}
}
