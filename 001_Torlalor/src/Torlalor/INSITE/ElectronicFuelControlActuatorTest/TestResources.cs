using System.Resources;

namespace Torlalor.INSITE.ElectronicFuelControlActuatorTest;

/// <summary>
/// The test's texts, read from TestResources.resx by their names (the part names no message
/// numbers: a status's text is keyed by the status's name).
/// </summary>
internal static class TestResources
{
    private static ResourceManager resourceManager;

    public static ResourceManager ResourceManager =>
        resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.ElectronicFuelControlActuatorTest.TestResources", typeof(TestResources).Assembly));
}
