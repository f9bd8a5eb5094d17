using System.Resources;

namespace Torlalor.INSITE.HPCRRapidLeakTest;

/// <summary>
/// The test's texts, read from TestResources.resx: each MessageIDs text under its number.
/// </summary>
internal static class TestResources
{
	private static ResourceManager resourceManager;

	public static ResourceManager ResourceManager =>
		resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.HPCRRapidLeakTest.TestResources", typeof(TestResources).Assembly));
}
