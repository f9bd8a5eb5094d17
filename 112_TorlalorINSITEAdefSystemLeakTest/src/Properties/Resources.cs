/*
 * Creates one resource manager for the "Jalrovio.Properties.Resources" resources in this assembly
 * on first use, and gives each text as a property that looks up its key in Culture at every read.
 * A change to Culture therefore shows in the next text read, with no reload.
 */
using System.Globalization;
using System.Resources;

namespace Jalrovio.Properties
{
    /// <summary>
    /// The add-in's texts, read from Resources.resx in the culture that <see cref="Culture"/> names.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Null until ResourceManager is first read, then reused.
        /// </summary>
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Jalrovio.Properties.Resources", typeof(Resources).Assembly));

        /// <summary>
        /// Left null, lookups use the thread's current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// A key missing from the resources gives null rather than throwing.
        /// </summary>
        public static string TestEnabled => ResourceManager.GetString("TestEnabled", Culture);

        public static string TestDisabled => ResourceManager.GetString("TestDisabled", Culture);

        public static string TransmitExceptionCommon => ResourceManager.GetString("TransmitExceptionCommon", Culture);

        public static string ItemRealAfterPropChangeException => ResourceManager.GetString("ItemRealAfterPropChangeException", Culture);

        public static string MonitorUpdateError => ResourceManager.GetString("MonitorUpdateError", Culture);

        public static string ParameterClosedLoopDefPressure => ResourceManager.GetString("ParameterClosedLoopDefPressure", Culture);

        public static string ParameterTestCounts => ResourceManager.GetString("ParameterTestCounts", Culture);

        public static string ParameterTestStatus => ResourceManager.GetString("ParameterTestStatus", Culture);

        /// <summary>
        /// The page puts this before ": " and the doser state's text in its doser state label.
        /// </summary>
        public static string ParameterDoserState => ResourceManager.GetString("ParameterDoserState", Culture);

        public static string StartTestError => ResourceManager.GetString("StartTestError", Culture);

        public static string StartTestArgumentOutOfRangeException => ResourceManager.GetString("StartTestArgumentOutOfRangeException", Culture);

        public static string StartTestTimeoutException => ResourceManager.GetString("StartTestTimeoutException", Culture);

        public static string StartTestExternalException => ResourceManager.GetString("StartTestExternalException", Culture);

        public static string StartTestOutOfMemoryException => ResourceManager.GetString("StartTestOutOfMemoryException", Culture);

        public static string TestResultAlertPopUp => ResourceManager.GetString("TestResultAlertPopUp", Culture);

        /// <summary>
        /// The page shows this or TestCompletedFailed when a running test's status monitor reports
        /// 1 or -1.
        /// </summary>
        public static string TestCompletedPassed => ResourceManager.GetString("TestCompletedPassed", Culture);

        public static string TestCompletedFailed => ResourceManager.GetString("TestCompletedFailed", Culture);
    }
}
