/*
 * Contracts for the add-in model and its event flow. The model is initialized with kernel and
 * shell objects, starts and stops parameter monitoring, and reports the connection type, ECM
 * connection and module state. Monitored values are published through
 * MonitorParameterValueReceived, and IModelEventListener's handler matches that event's signature
 * so it can subscribe directly.
 */
using System;
using Torlalor.INSITE.AddIns.J1939DatalinkMessages.Helper;
using Torlalor.Insite.AddIns.J1939DatalinkMessages.Helper;
using Torlalor.INSITE.CNL.Help;
using ECMSERVICESAPILib;

namespace Torlalor.INSITE.AddIns.J1939DatalinkMessages.Model
{
    public interface IJ1939DLMAddinModel
    {
        void Initialize(object kernel, object shell);

        object Kernel { get; set; }

        void StartParametersMonitoring();

        void StopParametersMonitoring();

        ConnectionTypesEnum GetConnectionType();

        /// <summary>
        /// The single object parameter gives this method the same shape as
        /// System.Threading.TimerCallback and WaitCallback delegates.
        /// </summary>
        void StartParametersMonitoringForSimulator(object state);

        bool IsModuldeCoreII();

        bool IsModuleRomBooted();

        ModuleState GetModuleState();

        bool IsECMConnected();

        IContextSensitiveHelpProvider GetContextSensitiveHelpProvider();

    }
    public interface IModelEventPublisher
    {
        event EventHandler<DisplayParameterInfoEventArgs> MonitorParameterValueReceived;
    }

    public interface IModelEventListener
    {
        void OnMonitorParameterValueReceived(object sender, DisplayParameterInfoEventArgs e);
    }
}
