using System.Globalization;
using System.Resources;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    /// <summary>
    /// The analyzer's texts, read from TestResources.resx by the numbers of MessageIDs, or by the
    /// name of a status, error or result that has no message number ("TestStatus_Inactive").
    /// </summary>
    internal static class TestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.TestResources", typeof(TestResources).Assembly));

        public static string Text(MessageIDs id)
        {
            return Text(((int)id).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The text of the key; a key with none gives "#key".
        /// </summary>
        public static string Text(string key)
        {
            return ResourceManager.GetString(key, CultureInfo.CurrentUICulture) ?? "#" + key;
        }
    }
}
