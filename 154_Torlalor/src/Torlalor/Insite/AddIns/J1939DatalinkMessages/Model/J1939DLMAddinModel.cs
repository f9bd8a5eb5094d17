/*
 * Follows the J1939 broadcasts of the kernel's active connection and raises
 * MonitorParameterValueReceived for each one. StartParametersMonitoring opens one broadcast
 * monitor service for every parameter the metadata lists for each ECU of the first system. It
 * keeps that service in a field, which also marks monitoring as running. StopParametersMonitoring
 * undoes this and removes the service from the kernel. The connection and module queries read the
 * kernel's state fresh on each call.
 */
using System;
using System.Globalization;
using ConnectionTypesEnum = ECMSERVICESAPILib.ConnectionTypesEnum;
using Torlalor.INSITE.AddIns.J1939DatalinkMessages.Helper;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.Insite.AddIns.J1939DatalinkMessages.Helper;

namespace Torlalor.INSITE.AddIns.J1939DatalinkMessages.Model
{
    /// <summary>
    /// The J1939 datalink of the kernel's active connection: the broadcasts of its ECUs'
    /// parameters, received through the kernel's broadcast monitoring, each handed on as a
    /// DisplayParameterInformation (the parameter's id as its SPN, the ECU's source address, the
    /// value with the metadata's name and unit).
    /// </summary>
    public sealed class J1939DLMAddinModel : IJ1939DLMAddinModel, IModelEventPublisher
    {
        /// <summary>
        /// Non-null only between a successful start and a stop. StartParametersMonitoring returns
        /// early while it is set.
        /// </summary>
        private IMonitorService datalink;

        private readonly ContextSensitiveHelpProvider helpProvider = new ContextSensitiveHelpProvider();

        public event EventHandler<DisplayParameterInfoEventArgs> MonitorParameterValueReceived;

        public object Kernel { get; set; }

        private IECMServices ECMServices
        {
            get { return (IECMServices)this.Kernel; }
        }

        /// <summary>The kernel's active connection; null when it has none.</summary>
        private IConnection Connection
        {
            get
            {
                int connectionId = this.ECMServices.Connections.ActiveConnectionId;
                // A negative active connection id means the kernel has none.
                return connectionId < 0 ? null : this.ECMServices.Connections.Get(connectionId);
            }
        }

        private IECU Module
        {
            get
            {
                IConnection connection = this.Connection;
                // The primary ECU of the first system. It is null when there is no connection, or
                // the connection is not up, which is what IsECMConnected tests.
                return connection == null || !connection.IsConnected ? null : connection.Systems[0].GetECU(connection.Systems[0].PrimaryECUId);
            }
        }

        public void Initialize(object kernel, object shell)
        {
            this.Kernel = kernel;
            this.helpProvider.Initialize(kernel, shell);
        }

        /// <summary>
        /// Opens the connection's J1939 broadcast channel for the parameters the metadata gives
        /// each of its ECUs; once open, a second start changes nothing.
        /// </summary>
        public void StartParametersMonitoring()
        {
            if (this.datalink != null)
            {
                return;
            }
            // Expects an active connection; J1939AddinBase calls this only after IsECMConnected
            // returns true.
            IConnection connection = this.Connection;
            IMetadataServices metadata = this.ECMServices.MetadataServices;
            IMonitorService monitor = this.ECMServices.MonitorServices.AddBroadcastMonitorService(connection.ConnectionId);
            foreach (IECU ecu in connection.Systems[0].TorlalorECUs)
            {
                // Each ECU's parameter list comes from the metadata through that ECU's detect
                // type. A parameter shared by two ECUs is added once for each of them.
                foreach (int parameterId in metadata.GetParametersForECU(metadata.GetDetectTypeForECUType(ecu.Id)))
                {
                    monitor.AddParameter(parameterId, ecu.Id, 0, TriggerType.Periodic);
                }
            }
            // Subscribes before StartMonitoring, so the first broadcasts reach
            // OnBroadcastReceived.
            monitor.MonitorParameterReceived += this.OnBroadcastReceived;
            monitor.StartMonitoring();
            // Stored last: if any step above throws, datalink stays null and the next start tries
            // again.
            this.datalink = monitor;
        }

        public void StopParametersMonitoring()
        {
            IMonitorService monitor = this.datalink;
            // Cleared first, so a second stop, or a stop with no start, does nothing.
            this.datalink = null;
            if (monitor != null)
            {
                monitor.MonitorParameterReceived -= this.OnBroadcastReceived;
                monitor.StopMonitoring();
                // Unsubscribe, stop, then remove, so no broadcast is handled while the service is
                // torn down.
                this.ECMServices.MonitorServices.Remove(monitor.Id);
            }
        }

        /// <summary>
        /// The simulator's broadcasts come on the same J1939 datalink as a physical ECM's.
        /// </summary>
        public void StartParametersMonitoringForSimulator(object state)
        {
            // The state argument is not used.
            this.StartParametersMonitoring();
        }

        public ConnectionTypesEnum GetConnectionType()
        {
            IConnection connection = this.Connection;
            if (connection == null)
            {
                return ConnectionTypesEnum.CT_NoConnection;
            }
            switch (connection.ConnectionType)
            {
                case ConnectionType.Simulator:
                    return ConnectionTypesEnum.CT_Simulator;
                case ConnectionType.Image:
                    return ConnectionTypesEnum.CT_Image;
                case ConnectionType.J1939:
                    return ConnectionTypesEnum.CT_PCL_PJ1939;
                // Any other connection type, such as a plain physical one, is reported as
                // CT_Physical.
                default:
                    return ConnectionTypesEnum.CT_Physical;
            }
        }

        public bool IsModuldeCoreII()
        {
            IECU module = this.Module;
            // False when no ECM is connected; true from GTIS level 4.5 upward.
            return module != null && module.GTISLevel >= GTISLevel.GTIS_45;
        }

        public bool IsModuleRomBooted()
        {
            return this.GetModuleState() == ModuleState.RomBoot;
        }

        public ModuleState GetModuleState()
        {
            IECU module = this.Module;
            // With no module the state is Unknown, which the default branch reports as Good, as it
            // does for any state not listed.
            switch (module == null ? ECMState.Unknown : module.ECMState)
            {
                case ECMState.RomBooted:
                    return ModuleState.RomBoot;
                case ECMState.FootPrinted:
                    return ModuleState.FootPrint;
                case ECMState.Seeded:
                    return ModuleState.Seed;
                default:
                    return ModuleState.Good;
            }
        }

        public bool IsECMConnected()
        {
            return this.Module != null;
        }

        public IContextSensitiveHelpProvider GetContextSensitiveHelpProvider()
        {
            return this.helpProvider;
        }

        private void OnBroadcastReceived(object sender, MonitorParameterReceivedEventArgs e)
        {
            IMetadataServices metadata = this.ECMServices.MetadataServices;
            // The broadcast names its parameter; the metadata turns that name into the numeric id
            // used as the SPN.
            int parameterId = metadata.ParameterDefinitions.GetParameterId(e.Parameter);
            IECU module = this.Module;
            // Name, unit and source address come from the connection's primary ECU. Without one,
            // the definition lookup uses ECU type 0 and the source address is null.
            int ecuType = module == null ? 0 : metadata.GetDetectTypeForECUType(module.Id);
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, parameterId);
            var parameter = new DisplayParameterInformation(
                spnName: definition == null ? e.Parameter : definition.Name,
                spnId: parameterId.ToString(CultureInfo.InvariantCulture),
                sourceAddress: module == null ? (int?)null : module.SourceAddress,
                value: Convert.ToString(e.Value, CultureInfo.InvariantCulture),
                unit: definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
            // The ?. skips the event when nothing has subscribed.
            this.MonitorParameterValueReceived?.Invoke(this, new DisplayParameterInfoEventArgs(parameter));
        }
    }
}
