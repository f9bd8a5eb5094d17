using System.Resources;
using Torlalor.JALNOTEC.DEFDoserPumpOverrideTest;

namespace Torlalor.INSITE.DEFDoserPumpOverrideTest
{
    /// <summary>
    /// The test's texts, read from TestResources.resx by the names of the TestString members.
    /// </summary>
    internal static class TestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.DEFDoserPumpOverrideTest.TestResources", typeof(TestResources).Assembly));

        /// <summary>
        /// The text of a test status: the statuses from INACTIVE to INVALID_APPLICATION_STATE (0 to
        /// 14) have the messages from Msg2663 on, in their order; any other the general one.
        /// </summary>
        public static TestString GetStatusString(DEFDoserPumpOverrideTestStatus status)
        {
            return status >= DEFDoserPumpOverrideTestStatus.INACTIVE && status <= DEFDoserPumpOverrideTestStatus.INVALID_APPLICATION_STATE
                ? (TestString)((int)status + (int)TestString.Msg2663)
                : TestString.Msg2935;
        }
    }
}
