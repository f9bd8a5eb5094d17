using System;
using System.Resources;
using System.Runtime.InteropServices;

using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.VGTHysteresisTest.Helper
{
    /// <summary>
    /// The helper the host hands the VGT hysteresis test page: it gives the kernel's services for
    /// the page's connection and ECU (the ECU data service, the monitors) and the page's texts, error
    /// display, event publisher and help, every one of the interfaces the page takes from it.
    /// </summary>
    [ComVisible(true)]
    [Guid("E83B1CB2-E1DC-4716-A9BE-78C8530B88AE")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.VGTHysteresisTestModel.1")]
    public class VGTHysteresisTestModel : ECMTestHelper, IContextSensitiveHelpProvider, ILocalizedStringProvider, IErrorDisplay,
        IRadarBus, IComponentInformation, IDataRecorder, IEcmInformation, IEventPublisher, IMessageLogger,
        IProtocolSpecificInformation, IErrorManager, IMonitorManager
    {
        private readonly LocalizedStringProvider _strings = new LocalizedStringProvider
        {
            StringTable = new ResourceManager("Torlalor.INSITE.VGTHysteresisTest.VGTHysteresisTestResources", typeof(VGTHysteresisTestModel).Assembly)
        };

        private readonly ErrorDisplay _errorDisplay = new ErrorDisplay();

        private readonly EventPublisher _events = new EventPublisher();

        public VGTHysteresisTestModel()
        {
        }

        /// <summary>
        /// The service of the given type this helper gives (the helper itself, when it is one).
        /// </summary>
        public T Get<T>() where T : class
        {
            return this as T;
        }

        private IMonitorManager Monitors
        {
            get { return (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true); }
        }

        #region IContextSensitiveHelpProvider

        public int TopicId { get; set; }

        public void ShowHelp(Torlalor.INSITE.CNL.Help.IHelpInformation helpInformation)
        {
            Logger.Log(MessageType.Info, "VGT Hysteresis Test: no help file for topic " + helpInformation.GUID);
        }

        #endregion

        #region ILocalizedStringProvider

        public ResourceManager StringTable
        {
            get { return _strings.StringTable; }
            set { _strings.StringTable = value; }
        }

        public string GetString(string id)
        {
            return _strings.GetString(id);
        }

        public string GetLocalizedString(string id)
        {
            return _strings.GetLocalizedString(id);
        }

        #endregion

        #region IErrorDisplay

        public void Show(string message, string title)
        {
            _errorDisplay.Show(message, title);
        }

        public void ShowError(object error)
        {
            _errorDisplay.ShowError(error);
        }

        public void Clear()
        {
            _errorDisplay.Clear();
        }

        #endregion

        #region IEventPublisher

        public void Publish(object eventIdOrData)
        {
            _events.Publish(eventIdOrData);
        }

        public void Publish(object eventData, object eventId)
        {
            _events.Publish(eventData, eventId);
        }

        public void PublishEvent(int eventId, string message)
        {
            _events.PublishEvent(eventId, message);
        }

        public void FireConditionEvent(int eventId, string message)
        {
            _events.FireConditionEvent(eventId, message);
        }

        public void Subscribe(object subscriber, object eventId, Delegate handler)
        {
            _events.Subscribe(subscriber, eventId, handler);
        }

        public void Unsubscribe(object subscriber, object eventId)
        {
            _events.Unsubscribe(subscriber, eventId);
        }

        #endregion

        #region IMonitorManager

        public event EventHandler<MonitorDataChangedEventArgs> DataChanged
        {
            add { Monitors.DataChanged += value; }
            remove
            {
                // After the helper has given its services back there is nothing to leave.
                IMonitorManager monitors = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), false);
                if (monitors != null)
                {
                    monitors.DataChanged -= value;
                }
            }
        }

        public IMonitor GetMonitor(string parameterToken)
        {
            return Monitors.GetMonitor(parameterToken);
        }

        /// <summary>
        /// Disposing the helper gives its services back to the kernel, as unloading it does.
        /// </summary>
        public void Dispose()
        {
            ((IECMPropertyPageHelper)this).UnLoad();
        }

        #endregion
    }
}
