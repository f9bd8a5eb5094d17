using System;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.IgnitionSystemOverrideTest
{
    /// <summary>
    /// A parameter as the test shows it: its display name from the metadata and its value as the
    /// ECM gives it.
    /// </summary>
    public class ParameterDisplayInfo
    {
        public string DisplayName { get; set; }

        public string ValueText { get; set; }
    }

    /// <summary>
    /// The members of the model that the presenter calls.
    /// </summary>
    public partial interface ITestModel
    {
        /// <summary>
        /// The lines an abort entry of the log ends with: the coils the test holds in ToolOverride
        /// and the status the ECM reported last.
        /// </summary>
        string GetAdvancedMessages();
    }

    /// <summary>
    /// The members of the page that the presenter calls: its log, its wait state and the handlers
    /// it is given.
    /// </summary>
    public partial interface ITestView
    {
        /// <summary>
        /// The page's log of the tests and their aborts.
        /// </summary>
        RichTextBox LoggerPane { get; }

        EventHandler<StartStatusArgs> StartStatusEventHandler { set; }

        EventHandler<FuncArgs> RequestEventHandler { set; }

        FuncArgs RequestStatus { set; }

        EventHandler UpdateTestModelEventHandler { set; }

        void ShowWaitDialog(string title, string message);

        void CloseWaitDialog();
    }

    /// <summary>
    /// Carries the status the ECM reports for the test.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        public TestStatusUpdatedEventArgs(TestStatus status)
        {
            this.Status = status;
        }

        public TestStatus Status { get; private set; }
    }

    /// <summary>
    /// The test's texts, read from TestResources.resx: by name, or by the numbers of MessageIDs.
    /// </summary>
    internal static class LanguageManager
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.IgnitionSystemOverrideTest.TestResources", typeof(LanguageManager).Assembly));

        /// <summary>
        /// The provider of the test's texts; the language file named by the arguments is the
        /// part's resource table.
        /// </summary>
        public static ILocalizedStringProvider CreateLocalizedStringProvider(string languageFile, string assemblyName)
        {
            ILocalizedStringProvider provider = (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
            provider.StringTable = ResourceManager;
            return provider;
        }
    }

    /// <summary>
    /// The texts the presenter names.
    /// </summary>
    internal static class LanguageResources
    {
        public static string ErrorInRunOperation => Text("ErrorInRunOperation");

        public static string Text(string name)
        {
            return LanguageManager.ResourceManager.GetString(name, CultureInfo.CurrentUICulture) ?? "#" + name;
        }
    }

    /// <summary>
    /// The ECM's data the log entries start with, as the presenter read them last.
    /// </summary>
    internal static class Common
    {
        public static string SerialNumber { get; set; }

        public static string EcmDescription { get; set; }
    }

    /// <summary>
    /// The members the presenter calls on the test's enums and on the message logger.
    /// </summary>
    internal static class TestContractExtensions
    {
        extension(TestError error)
        {
            /// <summary>
            /// The error's text, or its name and number when the test has none.
            /// </summary>
            public string ErrorInfo => LanguageManager.ResourceManager.GetString(error.ToString(), CultureInfo.CurrentUICulture)
                ?? string.Format(CultureInfo.InvariantCulture, "{0} ({1})", error, (int)error);

            /// <summary>
            /// A test error carries no exception.
            /// </summary>
            public Exception ExceptionInfo => null;
        }

        extension(TestStatus status)
        {
            public int StatusCode => (int)status;
        }

        extension(Logger)
        {
            /// <summary>
            /// Adds the message to the page's log and writes it to the log file.
            /// </summary>
            public static void Log(RichTextBox pane, MessageType type, string message)
            {
                Logger.Log(type, message);
                pane.AppendText(message + Environment.NewLine);
            }
        }
    }
}
