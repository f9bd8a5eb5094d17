using System;
using System.Collections.Generic;
using System.Text;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Interfaces2;
using Torlalor.INSITE.CNL.Localization;

// The part's files import these namespaces; the types they use come from the ones below.
namespace Torlalor.INSITE.CNL.Errors.ExceptionHandling
{
}

namespace Torlalor.INSITE.CNL.Interfaces
{
    /// <summary>
    /// The application service the presenter looks up by name before it initializes.
    /// </summary>
    public interface IApplicationService
    {
    }
}

namespace Torlalor.INSITE.CNL.Interfaces2
{
    using Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest;

    /// <summary>
    /// The application service that gives the application's state.
    /// </summary>
    public interface IApplicationService2 : Torlalor.INSITE.CNL.Interfaces.IApplicationService
    {
        IApplicationStateControl GetApplicationStateControl();
    }

    public interface IApplicationStateControl
    {
        ECMApplicationState GetState();
    }

    /// <summary>
    /// A monitored parameter's update: its id, its data (the broadcast text NAME=VALUE) and
    /// whether it was read.
    /// </summary>
    public interface ICNLParameter2
    {
        int Identifier { get; }

        byte[] Data { get; }

        bool Valid { get; }
    }
}

namespace Torlalor.INSITE.CNL.Common
{
    /// <summary>
    /// A part of a byte array (from offset, length bytes).
    /// </summary>
    public class ByteArray
    {
        private readonly byte[] bytes;

        public ByteArray(byte[] data, int offset, int length)
        {
            this.bytes = new byte[length];
            Array.Copy(data, offset, this.bytes, 0, length);
        }

        /// <summary>
        /// The bytes as text (UTF-8).
        /// </summary>
        public override string ToString()
        {
            return Encoding.UTF8.GetString(this.bytes);
        }
    }
}

namespace Torlalor.INSITE.CNL.Errors
{
    /// <summary>
    /// An error to show: its type (the title), message and description.
    /// </summary>
    public class DisplayErrorEventArgs : EventArgs
    {
        public DisplayErrorEventArgs(string errorType, string message, string description)
        {
            this.ErrorType = errorType;
            this.Message = message;
            this.Description = description;
        }

        public string ErrorType { get; private set; }

        public string Message { get; private set; }

        public string Description { get; private set; }
    }
}

namespace Torlalor.INSITE.CNL
{
    /// <summary>
    /// The line break of the page's status texts.
    /// </summary>
    public static class Alert
    {
        public const string LineBreak = "\n";
    }
}

namespace Torlalor.INSITE.CNL.SpecialFeatures.Engine
{
    /// <summary>
    /// What the page shows of a parameter: its display name and unit, as the metadata gives them,
    /// and its value as the ECM gives it.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        public string DisplayName;

        public string ValueText;

        public string Unit;
    }
}

namespace Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest
{
    /// <summary>
    /// The application's state; the test runs on DataReady only.
    /// </summary>
    public enum ECMApplicationState
    {
        NotConnected,
        DataReady
    }

    public enum TestEnable
    {
        Disabled,
        Enabled
    }

    public enum TestUserSelective
    {
        Disabled,
        Enabled
    }

    /// <summary>
    /// The page's state (no member of the page reads it).
    /// </summary>
    public enum PageState
    {
        Idle,
        Active
    }

    /// <summary>
    /// The events the presenter reports its failures under.
    /// </summary>
    public enum EventIDs
    {
        FailureToLoadUIPage = 1,
        FailureToUpdateInstructionArea
    }

    /// <summary>
    /// Texts of the errors the presenter reports, by number.
    /// </summary>
    public enum ERROR_IDS
    {
        NO_COMPRESSION_INFORMATION = 1,
        TIMEOUT_WAITING_FOR_ECM_RESPONSE
    }

    /// <summary>
    /// Whether the ECM was reset while the test ran.
    /// </summary>
    public enum ErrorType
    {
        NoError,
        ECMReset
    }

    public enum EssError
    {
        None,
        NotConnected
    }

    public enum MessageType
    {
        Detailed,
        Event,
        Error,
        Exception
    }

    /// <summary>
    /// A value for one of the test's tokens (status, enable, user selection).
    /// </summary>
    public class TestEventArgs : EventArgs
    {
        public TestEventArgs(string token, Enum value)
        {
            this.Token = token;
            this.Value = value;
        }

        public string Token { get; private set; }

        public Enum Value { get; private set; }
    }

    public class TestStatusUpdatedEventArgs : EventArgs
    {
        public TestStatusUpdatedEventArgs(TestStatus status)
        {
            this.Status = status;
        }

        public TestStatus Status { get; private set; }
    }

    /// <summary>
    /// A monitored parameter's update.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(ICNLParameter2 parameter)
        {
            this.Parameter = parameter;
        }

        public ICNLParameter2 Parameter { get; private set; }
    }

    internal sealed class MonitoredParameter : ICNLParameter2
    {
        public MonitoredParameter(int identifier, string name, string value)
        {
            this.Identifier = identifier;
            this.Data = Encoding.UTF8.GetBytes(name + "=" + value);
            this.Valid = value != null;
        }

        public int Identifier { get; private set; }

        public byte[] Data { get; private set; }

        public bool Valid { get; private set; }
    }

    /// <summary>
    /// A failure of the presenter: an event id and its cause, or an error number and its texts.
    /// </summary>
    public class TestException : Exception
    {
        public TestException(EventIDs eventId, Exception innerException)
            : base(eventId.ToString(), innerException)
        {
        }

        public TestException(int errorNumber, params object[] texts)
            : base(errorNumber + ": " + string.Join(" ", texts))
        {
        }
    }

    /// <summary>
    /// Whether an error is being handled (its display is then held back).
    /// </summary>
    public sealed class ErrorProtector
    {
        private static readonly ErrorProtector Instance = new ErrorProtector();

        private bool isProtected;

        public static ErrorProtector GetErrorProtector()
        {
            return Instance;
        }

        public bool IsProtected()
        {
            return this.isProtected;
        }

        public bool IsNotProtected()
        {
            return !this.isProtected;
        }

        public void Reset()
        {
            this.isProtected = false;
        }
    }

    /// <summary>
    /// The extension's kernel: the components its model publishes for the page, by name.
    /// </summary>
    internal static class ECMExtensionMain
    {
        private static readonly ExtensionKernel Kernel = new ExtensionKernel();

        public static ExtensionKernel GetKernel()
        {
            return Kernel;
        }
    }

    internal sealed class ExtensionKernel
    {
        public const string ApplicationService = "Torlalor.INSITE.Framework.ECMApplicationService";
        public const string StringProvider = "Torlalor.INSITE.CNL.IlocalizedStringProvider";
        public const string EventPublisher = "EventPublisher";

        private readonly LocalizedStringProvider stringProvider = new LocalizedStringProvider();
        private readonly EventPublisher eventPublisher = new EventPublisher();

        /// <summary>
        /// The model of the open page; null when none is open.
        /// </summary>
        public TestModel Model { get; set; }

        public object GetPublishedComponents(string name)
        {
            switch (name)
            {
                case ApplicationService:
                    return this.Model;
                case StringProvider:
                    return this.stringProvider;
                case EventPublisher:
                    return this.eventPublisher;
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// The monitors of the open page's model.
    /// </summary>
    internal static class ECMMonitor
    {
        public static EssError RegisterCallback(EventHandler<MonitorUpdatedEventArgs> callback)
        {
            TestModel model = ECMExtensionMain.GetKernel().Model;
            if (model == null)
            {
                return EssError.NotConnected;
            }

            model.MonitorUpdated += callback;
            return EssError.None;
        }

        /// <summary>
        /// Monitors a parameter by name; its id, or 0 when the ECM has none of that name.
        /// </summary>
        public static int StartMonitor(string parameterName)
        {
            TestModel model = ECMExtensionMain.GetKernel().Model;
            return model == null ? 0 : model.StartMonitor(parameterName);
        }
    }

    /// <summary>
    /// Whether the ECM was reset (its connection lost) while the test ran.
    /// </summary>
    internal static class ECMConnect
    {
        public static ErrorType IsECMStlReset(ref EssError essError, out short ignitionRequired)
        {
            ignitionRequired = 0;
            TestModel model = ECMExtensionMain.GetKernel().Model;
            if (model != null && model.GetState() == ECMApplicationState.DataReady)
            {
                return ErrorType.NoError;
            }

            essError = EssError.NotConnected;
            return ErrorType.ECMReset;
        }
    }

    /// <summary>
    /// The test's log: its start and end in the message log.
    /// </summary>
    internal static class ECMLoggingServices
    {
        public static void StartTestLogging()
        {
            MessageLogger.LogMessage("ECMLoggingServices", "StartTestLogging", MessageType.Event, "Test logging started", new object[0]);
        }

        public static void StopTestLogging()
        {
            MessageLogger.LogMessage("ECMLoggingServices", "StopTestLogging", MessageType.Event, "Test logging stopped", new object[0]);
        }

        public static void CollectLogFileTemps()
        {
            MessageLogger.LogMessage("ECMLoggingServices", "CollectLogFileTemps", MessageType.Event, "Test log collected", new object[0]);
        }
    }

    /// <summary>
    /// Writes the presenter's messages to the message log.
    /// </summary>
    internal static class MessageLogger
    {
        public static void LogMessage(string source, string method, MessageType type, string message, object[] data)
        {
            Torlalor.INSITE.MessageLogger.MessageType logType = type == MessageType.Error || type == MessageType.Exception
                ? Torlalor.INSITE.MessageLogger.MessageType.Error
                : Torlalor.INSITE.MessageLogger.MessageType.Info;
            Torlalor.INSITE.MessageLogger.Logger.Log(logType, source + "." + method + ": " + message);
        }
    }

    internal static class MapHelpFile
    {
        /// <summary>
        /// The test's help topic: the page's own Guid.
        /// </summary>
        public static readonly Guid EngineCompressionAndAirHandlingSystemTest = new Guid("4DB49DF0-712A-4DC2-93AB-3126F54C86E9");
    }

    /// <summary>
    /// The help provider as the page uses it: a topic by its file name.
    /// </summary>
    public interface IContextSensitiveHelpProvider : Torlalor.INSITE.CNL.Help.IContextSensitiveHelpProvider
    {
        void DisplayTopicInHelpViewer(string topic);
    }

    /// <summary>
    /// The members the presenter calls on the common layer's string provider and error display,
    /// and on the test's error numbers.
    /// </summary>
    internal static class TestExtensions
    {
        public static string GetText(this ILocalizedStringProvider provider, string id)
        {
            return provider.GetString(id);
        }

        public static string GetText(this ILocalizedStringProvider provider, ERROR_IDS id)
        {
            return provider.GetString(((int)id).ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// An entry of a TIS resource table; the tables are not here, so the lookup gives its
        /// placeholder.
        /// </summary>
        public static string GetTisResourceText(this ILocalizedStringProvider provider, int tableId, int entry)
        {
            return provider.GetString(tableId + "." + entry);
        }

        public static void DisplayError(this IErrorDisplay display, Exception error, string title)
        {
            display.Show(error.Message, title);
        }

        public static object ShowMessageBox(this IErrorDisplay display, DisplayErrorEventArgs error)
        {
            display.Show(error.Message + (string.IsNullOrEmpty(error.Description) ? string.Empty : " " + error.Description), error.ErrorType);
            return null;
        }

        /// <summary>
        /// Publishes a value of the test's tokens to the event facility (the model follows them);
        /// the display itself shows nothing.
        /// </summary>
        public static void PublishEvent(this ErrorDisplay display, EventArgs args)
        {
            new EventPublisher().Publish(args);
        }

        public static void PublishEvent(this ErrorDisplay display, TestEventArgs args, bool updateButtons)
        {
            new EventPublisher().Publish(args);
        }

        extension(TestError error)
        {
            public TestError ErrorType => error;

            public string ErrorMessage => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} ({1})", error, (int)error);

            public string ErrorDescription => string.Empty;
        }
    }
}
