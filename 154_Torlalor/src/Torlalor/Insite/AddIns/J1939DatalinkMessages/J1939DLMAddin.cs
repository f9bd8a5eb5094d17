#pragma warning disable CS1591, CS0108, CS0162
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Xml = System.Xml;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Events.Proxies;
using Torlalor.INSITE.CNL.AddInFramework.Enums;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.Insite.AddIns.J1939DatalinkMessages
{
    /// <summary>
    /// The Guid and ProgId are the identity the host registers and creates this class by, so
    /// changing either breaks existing registration. ClassInterfaceType.None exposes only the
    /// listed interfaces to COM.
    /// </summary>
    [Guid("4553ECAD-ACCB-4945-A86E-F08ADC9E8439")]
    [ProgId("Torlalor.INSITE.J1939.J1939Addin")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class J1939DLMAddin : ADDINFACTORYAPILib.IAddIn, APPLICATIONAPILib.IAddinInterfaceProvider, APPLICATIONAPILib.IViewMessageProcessor, APPLICATIONAPILib.IViewCreator
    {
        private AddInHosting.HostContext hostContext;
        private Torlalor.INSITE.CNL.AddInFramework.AddInBase addInBase;
        private Torlalor.INSITE.CNL.AddInFramework.AddinControlInfoProvider.ViewSelector viewSelector;
        private ILocalizedStringProvider localizer;
        private Torlalor.INSITE.AddIns.J1939DatalinkMessages.Model.IJ1939DLMAddinModel model;
        private Torlalor.INSITE.CNL.Errors.IErrorDisplay errorDisplay;
        private IEventSubscriber eventSubscriber;
        private System.Drawing.Icon windowIcon;

        private void InitializeModule()
        {
            // solely if not initialized yet (no events appeared yet) and only in case of being addin as module (ACM/CMM)
            // otherwise, handling is done below (as addin task or as less strictly start of the addin)
            if (Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.ModuleHandling.Instance.isCommModule)
            {
                // The flag makes this run once, because both Load and the "initialized as addin"
                // message call InitializeModule. It is set before communications start, so if
                // InitializeModuleCommunications throws, a later call will not try again.
                if (!Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.ModuleHandling.Instance.initializedModule)
                {
                    // also does common initialization
                    Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.ModuleHandling.Instance.initializedModule = true;

                    // Communication starts only when isCommModule is true and
                    // isCommunicationModule is false.
                    if (!Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.ModuleHandling.Instance.isCommunicationModule)
                    {
                        // initalize data communication (serial)
                        Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.ModuleHandling.Instance.InitializeModuleCommunications(this);
                    }
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public J1939DLMAddin()
        {
        }

        /// <summary>
        /// Method for initializing the addin when it gets first loaded by ACM
        /// </summary>
        /// <param name="GITCookie"></param>
        public void Init(int GITCookie)
        {
            this.model = new Torlalor.INSITE.AddIns.J1939DatalinkMessages.Model.J1939DLMAddinModel();
            this.addInBase = new Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.J1939AddinBase(this.model);
            this.addInBase.InitComponent(typeof(J1939DLMAddin).GUID, GITCookie);
            this.localizer = this.addInBase.ServiceProvider.GetLocalizedStringProvider();
            this.eventSubscriber = this.addInBase.ServiceProvider.GetEventSubscriber();

            // The shell keeps its kernel under the cookie; the model follows the kernel's active connection.
            var kernel = (Torlalor.INSITE.Kernel.ECMServicesAPI.IECMServices)APPLICATIONAPILib.GlobalInterfaceTable.GetInterfaceFromGlobal(GITCookie);
            this.model.Initialize(kernel, null);
            this.eventSubscriber.ConnectionEstablished += this.OnConnectionEstablished;
            this.eventSubscriber.ConnectionTerminated += this.OnConnectionTerminated;
            // A connection already up when the add-in starts is taken as if it had just been established.
            if (this.model.IsECMConnected())
            {
                this.OnConnectionEstablished(this, new ConnectionEstablishedEventArgs(kernel.Connections.ActiveConnectionId));
            }
        }

        /// <summary>
        /// Method for running the addin (if the addin's load behavior is set to "Load At Startup", 
        /// then this method gets called when ACM starts)
        /// The method gets called just before kernel and the UI is initialized.
        /// </summary>
        public void Load()
        {
            // Load and OnAddInInitializedAsAddIn can both reach this. The initializedModule flag
            // keeps the second call from doing anything.
            this.InitializeModule();
        }

        /// <summary>
        /// Method for doing any cleanup before the addin gets unloaded by ACM
        /// </summary>
        public void Unload()
        {
            this.eventSubscriber.UnsubscribeAll();
            this.OnAddInUninitialize();
            if (this.viewSelector != null)
            {
                this.viewSelector.UnloadViewsInstance();
            }
        }

        /// <summary>
        /// Method called by ACM when it needs to retrieve an interface for the addin
        /// The method should return the desired interface pointer to ACM or a NULL pointer.
        /// See IAddinInterfaceProvider Interface for more details
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public System.IntPtr GetInterface(System.Guid guid)
        {
            // Only IViewCreator is served. Any other GUID returns IntPtr.Zero, which tells the
            // host the interface is not provided.
            System.IntPtr pUnknown = System.IntPtr.Zero;

            if (guid.Equals(typeof(APPLICATIONAPILib.IViewCreator).GUID))
            {
                // acquire the IUnknown pointer we have to return for this interface
                pUnknown = System.Runtime.InteropServices.Marshal.GetIUnknownForObject((APPLICATIONAPILib.IViewCreator)this);
            }

            return pUnknown;
        }

        /// <summary>
        /// Replacement for auto generated methode if lhwndParent is IntPtr
        /// </summary>
        /// <param name="lhwndParent"></param>
        /// <returns></returns>
        APPLICATIONAPILib.IViewMessageProcessor APPLICATIONAPILib.IViewCreator.CreateView(long lhwndParent)
        {
            // The shell's IViewCreator names this overload; it builds the view through the IntPtr
            // overload.
            return this.CreateView(new System.IntPtr(lhwndParent));
        }

        /// <summary>
        /// Method to retrieve a view IMessageProcessor from the addin
        /// ACM will call this method whenever the user closes a view opened by the addin and the kernel decides
        /// to bring the view back as appropriate (determined by the WindowManager element in addin.xml)
        /// The CreateView method will be called as well when a user opens an addin that was previously open while in 
        /// the previous session and then closed (if the WindowManager element is not null in the addin's addin.xml)
        /// The method should return an IMessageProcessor object to the kernel.
        /// See IViewCreator Interface for more details
        /// </summary>
        /// <param name="lhwndParent"></param>
        /// <returns></returns>
        public APPLICATIONAPILib.IViewMessageProcessor CreateView(System.IntPtr lhwndParent)
        {
            APPLICATIONAPILib.IViewMessageProcessor viewMessageProcessor = null;

            // A new selector is built when none exists yet, when its tab was closed, or when its
            // form is gone. Otherwise the existing view is kept and moved to the new parent.
            if (null == viewSelector || viewSelector.TabClosed || null == viewSelector.FormObject)
            {
                // The screen component will free itself when it closes or destroys the window
                viewSelector = new Torlalor.INSITE.CNL.AddInFramework.AddinControlInfoProvider.ViewSelector(this, lhwndParent);
                // The localizer is assigned after construction, so anything the ViewSelector
                // constructor does runs without it.
                viewSelector.Localizer = this.localizer;
                viewMessageProcessor = viewSelector;

            }
            else
            {
                var existingView = viewSelector;
                // TabClosed is cleared first, so the next CreateView reuses this view instead of
                // replacing it.
                existingView.TabClosed = false;
                existingView.SetParent (lhwndParent);
                viewMessageProcessor = existingView;
            }

            // In the reuse branch the existing selector is returned to the host as the processor.
            return viewMessageProcessor;
        }

        /// <summary>
        /// Method for returning the Window Icon of the addin
        /// </summary>
        /// <returns></returns>
        public System.IntPtr GetWindowICON()
        {
            // The shared resource icon is cloned, so the returned handle belongs to a separate
            // Icon and not to the one held by ResourceBag.
            if (null == windowIcon)
            {
                windowIcon = (System.Drawing.Icon)Resources.ResourceBag.logo.Clone();
            }
            return windowIcon.Handle;
        }

        /// <summary>
        /// Method called by ACM to let the addin process window messages
        /// Parameters follow the same format as the standard Win32 API WndProc method
        /// </summary>
        /// <param name="msg"></param>
        public void ProcessWndMessage(int msg)
        {
            if (this.viewSelector != null)
            {
                this.viewSelector.ProcessWndMessage(msg);
            }
        }

        /// <summary>
        /// Handle the "ADD_IN_INITIALIZED_AS_ADDIN" window message from ACM, letting the
        /// addin know that it has been loaded as an insite "addin"
        /// </summary>
        private void OnAddInInitializedAsAddIn()
        {
            (this.addInBase as Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.J1939AddinBase).HandleWindowsMessageAddInInitializedAsAddIn();
            this.InitializeModule();
        }

        /// <summary>
        /// Handle the "ADD_IN_INITIALIZED_AS_TASK" window message from ACM, letting the
        /// addin know that it was opened as a task from an accelerator, or a toolbar
        /// </summary>
        private void OnAddInInitializedAsTask()
        {
            // not covered to ensure init also in case of missing addin number kernel callback (found with Insite version < 7.0.0)
            (this.addInBase as Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.J1939AddinBase).HandleWindowsMessageAddInInitializedAsTask();
            if (false == Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.ModuleHandling.Instance.isCommModule)
            {
                this.InitializeModule();
            }
        }

        /// <summary>
        /// Handle the "ADD_IN_UNINITIALIZE" window message from ACM, 
        /// letting the addin know that it is about to be released
        /// </summary>
        private void OnAddInUninitialize()
        {
            (this.addInBase as Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.J1939AddinBase).HandleWindowsMessageAddInUnInitialize();
        }

        /// <summary>
        /// Handle the "VIEW_FOCUS_IN" window message from ACM, letting the
        /// addin know that it's view just gained focus.
        /// </summary>
        private void OnViewFocusIn()
        {
            (this.addInBase as Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.J1939AddinBase).HandleWindowsMessageViewFocusIn();
        }

        /// <summary>
        /// Handle the "VIEW_FOCUS_OUT" window message from ACM, letting the
        /// addin know that it's view lost focus.
        /// </summary>
        private void OnViewFocusOut()
        {
            (this.addInBase as Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.J1939AddinBase).HandleWindowsMessageViewFocusOut();
        }

        /// <summary>
        /// Handle the "VIEW_ACTIVATE" window message from ACM, letting the
        /// addin know that it is the currently selected view again.
        /// </summary>
        private void OnViewActivate()
        {
            // this message is sent when the user clicks a tab with the addin present.
            (this.addInBase as Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.J1939AddinBase).HandleWindowsMessageViewActivate();
        }

        /// <summary>
        /// These handlers require addInBase to be a J1939AddinBase. Otherwise the as-cast yields
        /// null and the call throws NullReferenceException.
        /// </summary>
        private void OnConnectionTerminated(object sender, ConnectionTerminatedEventArgs e)
        {
            (this.addInBase as Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.J1939AddinBase).OnConnectionTerminated(sender, e);
        }

        private void OnConnectionEstablished(object sender, ConnectionEstablishedEventArgs e)
        {
            (this.addInBase as Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.J1939AddinBase).OnConnectionEstablished(sender, e);
        }

        private void OnNotificationReceived(object sender, EventArgs args)
        {

        }

        private void OnEventNotification(object sender, EventArgs args)
        {
            (this.addInBase as Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.J1939AddinBase).HandleEventNotification(sender, args);
        }

        /// <summary>
        /// Group changes are forwarded to the base handler as they arrive, with the same sender and
        /// arguments.
        /// </summary>
        private void OnGroupChanged(object sender, GroupChangedEventArgs e)
        {
            (this.addInBase as Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common.J1939AddinBase).delegate___Interfaces_1_0__IEventSubscriber_OnGroupChanges(sender, e);
        }
    }
}
#pragma warning restore CS1591, CS0108, CS0162
