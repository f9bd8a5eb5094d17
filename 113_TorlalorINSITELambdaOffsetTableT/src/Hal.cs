using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
    // The model is written against an ECM services layer (its m_hal) that no part holds: ECM
    // services with a data service read by token, a command service, the connection, its events
    // and polling by data item. These are those types, with the members the model calls, in the
    // test's namespace (where they come before the kernel's types of the same names), over the
    // kernel services of the model's helper.

    /// <summary>
    /// The data items polled: each polls the parameter list configured for it.
    /// </summary>
    public enum OBD2DataItems
    {
        OBD,
        OBDADJUSTABLE,
        FAULTPARAMETERS
    }

    /// <summary>
    /// The kind of a test message the model writes to the log.
    /// </summary>
    public enum MessageType
    {
        Default
    }

    /// <summary>
    /// A parameter's value as the ECM gives it.
    /// </summary>
    public interface IValueElement
    {
        int RawValue { get; }
    }

    /// <summary>
    /// The ECM's parameters read by token, and the display values of the polled ones.
    /// </summary>
    public interface IDataService
    {
        event EventHandler<DisplayValueUpdatedEventArgs> DisplayValueUpdated;

        IValueElement GetValueElement(string tokenId);

        IValueElement GetParameterValueNoGrf(string tokenId);

        string GetDisplayValue(string tokenId);
    }

    /// <summary>
    /// The monitor service of the connection (polled through the ECM services).
    /// </summary>
    public interface IMonitorService
    {
    }

    /// <summary>
    /// Writes groups of parameter values to the ECM's RAM.
    /// </summary>
    public interface ICommandService
    {
        IParameterValueGroup CreateParameterValueGroup(bool valuesAreRaw);

        void SetParameters(IParameterValueGroup group);
    }

    /// <summary>
    /// The connection the test runs on.
    /// </summary>
    public interface IECMConnection
    {
        int ConnectionType { get; }

        bool IsSimulator { get; }

        bool IsActive { get; }
    }

    /// <summary>
    /// Events of the connection: its communication state changed (the state, the connection id).
    /// </summary>
    public interface IECMEvents
    {
        event Action<string, string> CommunicationStateChange;
    }

    /// <summary>
    /// Writes messages to the log.
    /// </summary>
    public interface IECMMessageLogger
    {
        void LogMessage(string message);
    }

    /// <summary>
    /// The ECM services the model works through.
    /// </summary>
    public interface IECMServices
    {
        IMonitorService MonitorService { get; }

        IDataService DataService { get; }

        ICommandService CommandService { get; }

        IECMConnection Connection { get; }

        IECMEvents Events { get; }

        IECMMessageLogger MessageLogger { get; }

        void ConfigurePolling(OBD2DataItems dataItem, List<string> parameterIds);

        void StartPolling(OBD2DataItems dataItem);

        void StopPolling(OBD2DataItems dataItem);
    }

    /// <summary>
    /// Adds a value, by the parameter's token, to a group for the command service.
    /// </summary>
    public static class ParameterValueGroupExtensions
    {
        public static void AddParameterValue(this IParameterValueGroup group, string tokenId, string value)
        {
            group[int.Parse(tokenId, CultureInfo.InvariantCulture)] = value;
        }
    }

    /// <summary>
    /// The model's ECM services over the kernel: reads and writes through the helper's ECU data
    /// service, polls through its monitor manager and follows its connection. Values and events
    /// reach the model on the thread that made the services (the page's).
    /// </summary>
    internal class Hal : IDisposable, IECMServices, IDataService, IMonitorService, ICommandService, IECMConnection, IECMEvents, IECMMessageLogger
    {
        /// <summary>How often a polled parameter is read (ms).</summary>
        private const int SamplingRate = 1000;

        /// <summary>
        /// Elements the model reads by their name, and the test's tokens they are.
        /// </summary>
        private static readonly Dictionary<string, string> ElementTokens = new Dictionary<string, string>
        {
            { "GET_EPA2010_TEST_ENABLE_VALUE", TestTokens.TestEnable }
        };

        private readonly IECUDataService dataService;
        private readonly IMonitorManager monitorManager;
        private readonly IConnection connection;
        /// <summary>
        /// A window of the thread that made the services (the page's): values and events are
        /// handed to that thread through it.
        /// </summary>
        private readonly Control invoker;
        private readonly Dictionary<OBD2DataItems, List<string>> polledItems = new Dictionary<OBD2DataItems, List<string>>();
        private readonly Dictionary<OBD2DataItems, List<IMonitor>> runningItems = new Dictionary<OBD2DataItems, List<IMonitor>>();
        private Action<string, string> communicationStateChange;

        public Hal(IECUDataService dataService, IMonitorManager monitorManager, IConnection connection)
        {
            this.dataService = dataService;
            this.monitorManager = monitorManager;
            this.connection = connection;
            this.invoker = new Control();
            this.invoker.CreateControl();
            this.monitorManager.DataChanged += this.OnMonitorDataChanged;
        }

        public event EventHandler<DisplayValueUpdatedEventArgs> DisplayValueUpdated;

        /// <summary>
        /// The connection is followed while the model listens.
        /// </summary>
        public event Action<string, string> CommunicationStateChange
        {
            add
            {
                if (this.communicationStateChange == null)
                {
                    this.connection.ConnectionStatusChanged += this.OnConnectionStatusChanged;
                }

                this.communicationStateChange += value;
            }

            remove
            {
                this.communicationStateChange -= value;
                if (this.communicationStateChange == null)
                {
                    this.connection.ConnectionStatusChanged -= this.OnConnectionStatusChanged;
                }
            }
        }

        public Hal ECMServices
        {
            get { return this; }
        }

        public IMonitorService MonitorService
        {
            get { return this; }
        }

        public IDataService DataService
        {
            get { return this; }
        }

        public ICommandService CommandService
        {
            get { return this; }
        }

        public IECMConnection Connection
        {
            get { return this; }
        }

        public IECMEvents Events
        {
            get { return this; }
        }

        public IECMMessageLogger MessageLogger
        {
            get { return this; }
        }

        public int ConnectionType
        {
            get { return (int)this.connection.ConnectionType; }
        }

        public bool IsSimulator
        {
            get { return this.connection.ConnectionType == Kernel.ECMServicesAPI.ConnectionType.Simulator; }
        }

        public bool IsActive
        {
            get { return this.connection.IsConnected; }
        }

        /// <summary>
        /// The element's value read from the ECM; null when it cannot be read.
        /// </summary>
        public IValueElement GetValueElement(string tokenId)
        {
            IParameter parameter = this.Read(tokenId);
            return parameter == null ? null : new ValueElement(parameter);
        }

        public IValueElement GetParameterValueNoGrf(string tokenId)
        {
            return this.GetValueElement(tokenId);
        }

        /// <summary>
        /// The display value read from the ECM; empty when it cannot be read.
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            IParameter parameter = this.Read(tokenId);
            return parameter == null ? string.Empty : parameter.DisplayValue;
        }

        public IParameterValueGroup CreateParameterValueGroup(bool valuesAreRaw)
        {
            return new CommandGroup(valuesAreRaw);
        }

        /// <summary>
        /// Writes the group's values to the ECM's RAM; a write the ECM does not take throws.
        /// </summary>
        public void SetParameters(IParameterValueGroup group)
        {
            CommandGroup command = group as CommandGroup;
            this.dataService.WriteGroup(group, command != null && command.ValuesAreRaw, false);
        }

        public void LogMessage(string message)
        {
            Torlalor.INSITE.MessageLogger.Logger.Log(Torlalor.INSITE.MessageLogger.MessageType.Error, message);
        }

        public void ConfigurePolling(OBD2DataItems dataItem, List<string> parameterIds)
        {
            this.polledItems[dataItem] = new List<string>(parameterIds);
        }

        public void StartPolling(OBD2DataItems dataItem)
        {
            List<IMonitor> monitors = new List<IMonitor>();
            foreach (string token in this.polledItems[dataItem])
            {
                IMonitor monitor = this.monitorManager.GetMonitor(token);
                monitor.Start(SamplingRate, SamplingRate);
                monitors.Add(monitor);
            }

            this.runningItems[dataItem] = monitors;
        }

        /// <summary>
        /// Stops the item's monitors; an item not polled has none.
        /// </summary>
        public void StopPolling(OBD2DataItems dataItem)
        {
            List<IMonitor> monitors;
            if (this.runningItems.TryGetValue(dataItem, out monitors))
            {
                monitors.ForEach(monitor => monitor.Stop());
                this.runningItems.Remove(dataItem);
            }
        }

        /// <summary>
        /// The services are no longer used: nothing more is handed on.
        /// </summary>
        public void Dispose()
        {
            this.monitorManager.DataChanged -= this.OnMonitorDataChanged;
            this.invoker.Dispose();
        }

        private IParameter Read(string tokenId)
        {
            string token;
            if (!ElementTokens.TryGetValue(tokenId, out token))
            {
                token = tokenId;
            }

            try
            {
                IParameter parameter = this.dataService.ReadParameter(int.Parse(token, CultureInfo.InvariantCulture));
                return parameter != null && parameter.LastReadStatus == ECMServicesErrorCodes.NoError ? parameter : null;
            }
            catch (Exception ex)
            {
                this.LogMessage(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// A polled value changed: on the model's thread (where the other reads are made) its
        /// display value is read and handed on.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            int parameterId = int.Parse(e.ParameterToken, CultureInfo.InvariantCulture);
            this.Post(() => this.DisplayValueUpdated?.Invoke(this, new DisplayValueUpdatedEventArgs(parameterId, this.dataService.ECUId, this.GetDisplayValue(e.ParameterToken), DateTime.Now)));
        }

        private void Post(Action action)
        {
            if (this.invoker.IsHandleCreated && !this.invoker.IsDisposed)
            {
                this.invoker.BeginInvoke((MethodInvoker)delegate { action(); });
            }
        }

        private void OnConnectionStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            string status = e.Status.ToString();
            string connectionId = e.ConnectionId.ToString(CultureInfo.InvariantCulture);
            this.Post(() => this.communicationStateChange?.Invoke(status, connectionId));
        }

        private class ValueElement : IValueElement
        {
            private readonly IParameter parameter;

            public ValueElement(IParameter parameter)
            {
                this.parameter = parameter;
            }

            public int RawValue
            {
                get { return Convert.ToInt32(Convert.ToDouble(Convert.ToString(this.parameter.RawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)); }
            }
        }

        /// <summary>
        /// A group for the command service, which keeps whether its values are raw.
        /// </summary>
        private class CommandGroup : ParameterValueGroup
        {
            public CommandGroup(bool valuesAreRaw)
            {
                this.ValuesAreRaw = valuesAreRaw;
            }

            public bool ValuesAreRaw { get; private set; }
        }
    }
}
