using System.Resources;

namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
    /// <summary>
    /// The test's texts, keyed by their message ids (MessageIDs) and, for the errors, by their
    /// names.
    /// </summary>
    internal static class Messages
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AFTSystemOutNOxSensorTest.Messages", typeof(Messages).Assembly));
    }
}
