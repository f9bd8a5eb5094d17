using System;
using System.Globalization;
using System.Resources;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.Kernel.SystemInterface.CNL;

namespace Torlalor.INSITE.CompressorBypassValveOverrideTest
{
    /// <summary>
    /// The test's error display: the host's, which also tells of each error it shows.
    /// </summary>
    public interface IErrorDisplay : Torlalor.INSITE.CNL.Errors.IErrorDisplay
    {
        /// <summary>
        /// Raised once an error has been shown.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccuredTranslated;
    }

    /// <summary>
    /// The kinds of the messages the test writes to the common log.
    /// </summary>
    public enum MessageType
    {
        Information
    }

    /// <summary>
    /// The common log of the test: its messages go to the log file while it is open.
    /// </summary>
    internal sealed class CommonLogger
    {
        private static readonly CommonLogger instance = new CommonLogger();

        private bool open;

        public static CommonLogger GetInstance()
        {
            return instance;
        }

        public void Open()
        {
            open = true;
        }

        public void Close()
        {
            open = false;
        }

        public void Publish(MessageType type, string message)
        {
            if (open)
            {
                Torlalor.INSITE.MessageLogger.Logger.Log(Torlalor.INSITE.MessageLogger.MessageType.Info, type + ": " + message);
            }
        }
    }

    /// <summary>
    /// The test's texts, read from TestResources.resx: those of MessageIDs by their numbers, the
    /// others by their names.
    /// </summary>
    internal static class EventStrings
    {
        private static ResourceManager resourceManager;

        public static string ModelErrorOccured => Text("ModelErrorOccured");
        public static string CommandSendingFailure => Text("CommandSendingFailure");
        public static string TestStatusIdle => Text(MessageIDs.NotRunning);
        public static string TestStatusRunning => Text(MessageIDs.Running);
        public static string TestStatusCompleted => Text("TestStatusCompleted");
        public static string TestStatusCompletedErrror => Text("TestStatusCompletedErrror");
        public static string ValveClosed => Text(MessageIDs.Closed);
        public static string ValveOpenCompBrake => Text("ValveOpenCompBrake");
        public static string ValveOpenEcmRegen => Text("ValveOpenEcmRegen");
        public static string ValveOpenEcmShutdown => Text("ValveOpenEcmShutdown");
        public static string ValveOpenEcmLaunch => Text("ValveOpenEcmLaunch");
        public static string ClosedByEcm => Text("ClosedByEcm");
        public static string InputParameterName => Text("InputParameterName");

        public static string Text(MessageIDs id)
        {
            return Text(((int)id).ToString(CultureInfo.InvariantCulture));
        }

        private static string Text(string name)
        {
            if (resourceManager == null)
            {
                resourceManager = new ResourceManager("Torlalor.INSITE.CompressorBypassValveOverrideTest.TestResources", typeof(EventStrings).Assembly);
            }

            return resourceManager.GetString(name, CultureInfo.CurrentUICulture) ?? "#" + name;
        }
    }

    /// <summary>
    /// The kernel the page hands its presenter: it offers the common event publisher.
    /// </summary>
    internal sealed class TestKernel : IKernel
    {
        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IEventPublisher) ? new EventPublisher() : null;
        }
    }

    /// <summary>
    /// Controller parameter ids of the test. The part names none but the operation (128): the
    /// test's own tokens carry its name in the sample metadata, in the part's range 0x0124nnnn;
    /// the ambient air temperature is the ECM's and the test state 016's.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// The override's status (TestStatus).
        /// </summary>
        public const string TestStatus = "19136513";

        /// <summary>
        /// The valve's position as the ECM reports it (ValvePosition).
        /// </summary>
        public const string ValvePosition = "19136514";

        /// <summary>
        /// The operation's arguments: the test state (0 start, 1 stop) and the valve position.
        /// </summary>
        public const int TestStateToken = 16788037;
        public const int ValvePositionCommand = 19136515;

        /// <summary>
        /// The valve's fault: its code, count and whether it is active (1).
        /// </summary>
        public const string FaultCode = "19136516";
        public const string FaultCounts = "19136517";
        public const string FaultActive = "19136518";

        /// <summary>
        /// The monitored ambient air temperature.
        /// </summary>
        public const string AmbientAirTemp = "16783439";
    }
}
