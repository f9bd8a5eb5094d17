using System;
using Torlalor.INSITE.AddIns.J1939DatalinkMessages.Model;
using Torlalor.INSITE.CNL.AddInFramework;
using Torlalor.INSITE.CNL.Events.Proxies;

namespace Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common
{
    /// <summary>
    /// The J1939 add-in's core: follows the shell's connection and the add-in's window messages,
    /// and runs the model's J1939 datalink while the ECM is connected.
    /// </summary>
    public class J1939AddinBase : AddInBase
    {
        private readonly IJ1939DLMAddinModel model;

        public J1939AddinBase(IJ1939DLMAddinModel model)
        {
            this.model = model;
        }

        /// <summary>Loaded as an add-in of the shell: the add-in runs as its communication module.</summary>
        public void HandleWindowsMessageAddInInitializedAsAddIn()
        {
            ModuleHandling.Instance.isCommModule = true;
        }

        /// <summary>Opened as a task (accelerator or toolbar): the add-in runs as a task.</summary>
        public void HandleWindowsMessageAddInInitializedAsTask()
        {
            ModuleHandling.Instance.isCommModule = false;
        }

        public void HandleWindowsMessageAddInUnInitialize()
        {
            this.model.StopParametersMonitoring();
        }

        /// <summary>The datalink runs whether or not the view has the focus.</summary>
        public void HandleWindowsMessageViewFocusIn()
        {
        }

        /// <summary>The datalink runs whether or not the view has the focus.</summary>
        public void HandleWindowsMessageViewFocusOut()
        {
        }

        /// <summary>The view shown again: the datalink runs on, if the ECM is still connected.</summary>
        public void HandleWindowsMessageViewActivate()
        {
            this.StartDatalink();
        }

        /// <summary>The ECM is connected: its J1939 datalink is followed.</summary>
        public void OnConnectionEstablished(object sender, ConnectionEstablishedEventArgs e)
        {
            this.StartDatalink();
        }

        public void OnConnectionTerminated(object sender, ConnectionTerminatedEventArgs e)
        {
            this.model.StopParametersMonitoring();
        }

        /// <summary>
        /// The model's J1939 datalink, while the ECM is connected on a connection that has one (not
        /// an image).
        /// </summary>
        private void StartDatalink()
        {
            if (this.model.GetConnectionType() != ECMSERVICESAPILib.ConnectionTypesEnum.CT_Image && this.model.IsECMConnected())
            {
                this.model.StartParametersMonitoring();
            }
        }

        /// <summary>The add-in follows no other event of the shell.</summary>
        public void HandleEventNotification(object sender, EventArgs args)
        {
        }

        /// <summary>The add-in shows no parameter groups, so a group change changes nothing.</summary>
        public void delegate___Interfaces_1_0__IEventSubscriber_OnGroupChanges(object sender, GroupChangedEventArgs e)
        {
        }
    }
}
