using System.Resources;

namespace Torlalor.INSITE.AftertreatmentDEFDoserAccuracyTest
{
    /// <summary>
    /// The test's messages, read from Messages.resx: each MessageIDs text under its number, the
    /// error texts under their names.
    /// </summary>
    internal static class Messages
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AftertreatmentDEFDoserAccuracyTest.Messages", typeof(Messages).Assembly));
    }
}
