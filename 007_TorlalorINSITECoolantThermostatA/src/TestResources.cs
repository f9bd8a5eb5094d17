using System.Resources;

namespace Torlalor.INSITE.CoolantThermostatActuatorTest
{
    /// <summary>
    /// The test's texts, read from TestResources.resx by the numbers of
    /// CoolantThermostatActuatorTestString.
    /// </summary>
    internal static class TestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.CoolantThermostatActuatorTest.TestResources", typeof(TestResources).Assembly));
    }
}
