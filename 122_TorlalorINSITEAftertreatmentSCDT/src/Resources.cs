/*
 * Names the test's texts, each constant's value being its own name, and keeps one ResourceManager
 * over the assembly's Resources table that reads them.
 */
using System.Resources;

namespace Torlalor.INSITE.AftertreatmentSCDTest
{
    /// <summary>
    /// The names of the test's texts in Resources.resx, and the table they are read from.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Each value is passed unchanged to GetString as the key of a text.
        /// </summary>
        public const string IDS_TEST_NAME = "IDS_TEST_NAME";
        public const string IDS_TEST_STATUS = "IDS_TEST_STATUS";
        public const string IDS_ERRORS = "IDS_ERRORS";
        public const string IDS_INITIALIZE = "IDS_INITIALIZE";
        public const string IDS_PREPARING = "IDS_PREPARING";
        public const string IDS_STARTING_TEST = "IDS_STARTING_TEST";
        public const string IDS_RUNNING_TEST = "IDS_RUNNING_TEST";
        public const string IDS_FAILED_ECM_ACCESS = "IDS_FAILED_ECM_ACCESS";
        public const string IDS_FAILED_MONITOR_INITIALIZE = "IDS_FAILED_MONITOR_INITIALIZE";
        public const string IDS_FAILED_ECM = "IDS_FAILED_ECM";
        public const string IDS_TEST_NOT_RUNNING = "IDS_TEST_NOT_RUNNING";
        /// <summary>
        /// Formatted with the status parameter's DisplayValue as its one argument.
        /// </summary>
        public const string IDS_ECM_STATUS = "IDS_ECM_STATUS";
        /// <summary>
        /// Formatted with the token of the parameter that could not be read.
        /// </summary>
        public const string IDS_ERR_READ_PARAMETER = "IDS_ERR_READ_PARAMETER";
        /// <summary>
        /// Formatted with the operation's result, or with the stop state when a record cannot be
        /// stopped.
        /// </summary>
        public const string IDS_ERR_OPERATION = "IDS_ERR_OPERATION";

        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                // Created on the first read and kept for every later one.
                return resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AftertreatmentSCDTest.Resources", typeof(Resources).Assembly));
            }
        }
    }
}
