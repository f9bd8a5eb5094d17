using System.Globalization;
using System.Resources;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
    /// <summary>
    /// The test's texts, read from TestResources.resx by the numbers of MessageIDs.
    /// </summary>
    internal static class TestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.LambdaOffsetTableTest.TestResources", typeof(TestResources).Assembly));

        /// <summary>
        /// The text of a message; "#n" for a number the resources do not hold.
        /// </summary>
        public static string Text(MessageIDs id)
        {
            string name = ((int)id).ToString(CultureInfo.InvariantCulture);
            return ResourceManager.GetString(name, CultureInfo.CurrentUICulture) ?? "#" + name;
        }
    }
}
