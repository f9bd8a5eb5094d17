using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.JALNOTEC.AirHandlingPerformanceTest;

namespace Torlalor.INSITE.AirHandlingPerformanceTest
{
    /// <summary>
    /// The page's members the presenter works with: the window's own (text, visibility, cursor,
    /// Invoke), its parameter grid, Start and Stop buttons and resources, and the events of its
    /// life cycle the presenter subscribes to in SetModel.
    /// </summary>
    public partial interface ITestView
    {
        event EventHandler<SetModelArgs> SubscribeSetModelEventHandler;
        event EventHandler SubscribeInitEventHandler;
        event EventHandler SubscribeLoadEventHandler;
        event EventHandler SubscribeShutDownEventHandler;
        event EventHandler SubscribeHideEventHandler;

        string Text { get; set; }
        bool Visible { get; set; }
        Cursor Cursor { get; set; }
        C1FlexGrid flxTestParameters { get; }
        Button btnStart { get; }
        Button btnStop { get; }
        ViewResources ResourceManager { get; }

        object Invoke(Delegate method, params object[] args);
    }

    /// <summary>
    /// The model's members the presenter works with besides its contract.
    /// </summary>
    public partial interface ITestModel
    {
        string TestName { get; }

        /// <summary>
        /// The last error the model reported.
        /// </summary>
        TestError TestError { get; }

        /// <summary>
        /// Starts the test; true when it runs.
        /// </summary>
        bool OpenConnectionAndStartTest();

        /// <summary>
        /// The page is hidden or closed: a running test is stopped.
        /// </summary>
        void Unload();
    }

    /// <summary>
    /// The presenter's kernel: hands out the page's services (its texts, the connection's target).
    /// </summary>
    public interface IKernel
    {
        object GetService(Type serviceType);
    }

    /// <summary>
    /// The error display the presenter reports through: the host's, with a delegate that shows an
    /// error on the page's thread.
    /// </summary>
    public interface IErrorDisplay : Torlalor.INSITE.CNL.Errors.IErrorDisplay
    {
        Delegate ErrorDelegate { get; }
    }

    /// <summary>
    /// The window the page's message boxes belong to and the label of their help.
    /// </summary>
    public class ViewResources
    {
        public ViewResources(IWin32Window mainWindow, string helpLabel)
        {
            MainWindow = mainWindow;
            HelpLabel = helpLabel;
        }

        public IWin32Window MainWindow { get; private set; }

        public string HelpLabel { get; private set; }
    }

    /// <summary>
    /// The target the test runs on: the interface (connection type) it is reached through.
    /// </summary>
    public class TargetInfo
    {
        public TargetInfo(int interfaceType)
        {
            Interface = interfaceType;
        }

        public int Interface { get; private set; }
    }

    /// <summary>
    /// The presenter's kernel and the target it runs on, once the presenter is initialized.
    /// </summary>
    internal sealed class ApplicationInfo
    {
        private ApplicationInfo(IKernel kernel)
        {
            AppKernel = kernel;
        }

        public static ApplicationInfo Instance { get; private set; }

        public IKernel AppKernel { get; private set; }

        public TargetInfo CurrentTarget
        {
            get { return (TargetInfo)AppKernel.GetService(typeof(TargetInfo)); }
        }

        public static bool CreateInstance(IKernel kernel)
        {
            if (kernel == null)
            {
                return false;
            }

            Instance = new ApplicationInfo(kernel);
            return true;
        }
    }

    internal static class ErrorDisplayFactory
    {
        public static IErrorDisplay NewErrorDisplay(IKernel kernel)
        {
            return (IErrorDisplay)kernel.GetService(typeof(IErrorDisplay));
        }
    }

    internal static class EventPublisherFactory
    {
        /// <summary>
        /// A publisher on the event facility every add-in of the process shares.
        /// </summary>
        public static IEventPublisher NewEventPublisher(IKernel kernel)
        {
            return new EventPublisher();
        }
    }

    /// <summary>
    /// An information box over the page; the help label and topic have no help viewer here.
    /// </summary>
    internal static class CustomMessageBox
    {
        public static DialogResult Show(IWin32Window owner, MessageBoxIcon icon, string message, string caption, string helpLabel, string helpTopic, object helpProvider)
        {
            return MessageBox.Show(owner, message, caption ?? string.Empty, MessageBoxButtons.OK, icon);
        }
    }

    internal static class HelpTopics
    {
        internal static class HTML
        {
            public const string DescriptionHelp_HTML = "DescriptionHelp.html";
        }
    }

    /// <summary>
    /// The grid's layout: a header row and the 17 parameter rows, name, value and unit columns.
    /// </summary>
    internal static class ApplicationConstants
    {
        public const int ShowParamsCount = 18;
        public const int ColumnsCount = 3;
        public const int NameColumnIndex = 0;
        public const int ValueColumnIndex = 1;
        public const int UnitsColumnIndex = 2;
    }

    /// <summary>
    /// Names of the page's texts in TestResources.resx.
    /// </summary>
    internal static class StringLiterals
    {
        public const string EngineSpeed = "EngineSpeed";
        public const string ExhaustGasPressure = "ExhaustGasPressure";
        public const string VGTActuatorPosition = "VGTActuatorPosition";
        public const string SetEGRValvePosition = "SetEGRValvePosition";
        public const string IntakeAirThrottle = "IntakeAirThrottle";
        public const string flxSensorParameter6 = "flxSensorParameter6";
        public const string flxSensorParameter7 = "flxSensorParameter7";
        public const string flxSensorParameter8 = "flxSensorParameter8";
        public const string flxSensorParameter9 = "flxSensorParameter9";
        public const string flxSensorParameter10 = "flxSensorParameter10";
        public const string flxSensorParameter11 = "flxSensorParameter11";
        public const string flxSensorParameter12 = "flxSensorParameter12";
        public const string flxSensorParameter13 = "flxSensorParameter13";
        public const string flxSensorParameter14 = "flxSensorParameter14";
        public const string flxSensorParameter15 = "flxSensorParameter15";
        public const string flxSensorParameter16 = "flxSensorParameter16";
        public const string flxSensorParameter17 = "flxSensorParameter17";
        public const string FauiltValueisNotActive = "FauiltValueisNotActive";
    }

    /// <summary>
    /// The description of a grid parameter, read from TestResources.resx under the class's name.
    /// </summary>
    internal abstract class ParameterInfo<T> where T : ParameterInfo<T>, new()
    {
        private static T instance;

        public string Description
        {
            get
            {
                ILocalizedStringProvider strings = (ILocalizedStringProvider)ApplicationInfo.Instance.AppKernel.GetService(typeof(ILocalizedStringProvider));
                return strings.GetString(typeof(T).Name);
            }
        }

        public static T Instance(object owner)
        {
            return instance ?? (instance = new T());
        }
    }

    internal sealed class EngineSpeedParameterInfo : ParameterInfo<EngineSpeedParameterInfo>
    {
    }

    internal sealed class ExhGasPressureParameterInfo : ParameterInfo<ExhGasPressureParameterInfo>
    {
    }

    internal sealed class VGTActuatorSysVoltParameterInfo : ParameterInfo<VGTActuatorSysVoltParameterInfo>
    {
    }

    internal sealed class EGRValvePositionInfo : ParameterInfo<EGRValvePositionInfo>
    {
    }

    internal sealed class IntakeAirThrottlePositionInfo : ParameterInfo<IntakeAirThrottlePositionInfo>
    {
    }
}
