using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.Versioning;

using APPLICATIONAPILib;
using ADDINFACTORYAPILib;

using Torlalor.INSITE.CNL.AddInFramework;
using Torlalor.INSITE.CNL.AddInFramework.AddinControlInfoProvider;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Common;
using Torlalor.Insite.AddIns.EDS;
using Torlalor.Insite.AddIns.EDS.Presenter;
using Torlalor.Insite.AddIns.EDS.Model;
using CONMANEVENTSLib;
using Torlalor.INSITE.CNL.AddInFramework.Enums;
using System.Runtime.InteropServices.WindowsRuntime;
// The code names these namespaces by their last part, which the usings above do not bring in.
using Proxies = Torlalor.INSITE.CNL.Events.Proxies;
using AddinControlInfoProvider = Torlalor.INSITE.CNL.AddInFramework.AddinControlInfoProvider;


namespace Torlalor.Insite.AddIns.EDS
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.INSITE.EDS.EDSAddin")]
    [Guid("789B8373-7FC7-4D24-B50E-931FDDC118A5")]
    public sealed class EDSAddIn : IAddIn, IAddinInterfaceProvider, IViewMessageProcessor, IViewCreator
    {
        private IEDSPresenter edsPresenter;
        private AddInBase insiteAddInBase;
        private AddinControlInfoProvider.ViewSelector m_viewSelector;
        private ILocalizedStringProvider localizedStringProvider;
        private IEDSModel edsModel;
        private IErrorDisplay insiteErrorDisplay;
        private IEventSubscriber insiteEventSubscriber;
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IECMServices kernel;

        /// <summary>
        /// Runs from the constructor, so every field is set before the host calls Init.
        /// </summary>
        private void InitializeMe()
        {
            // Order matters here. The ServiceProvider calls below need the add-in base to exist,
            // and the model needs the string provider before the presenter can wrap it.
            insiteAddInBase = new AddInBase();  // Core AddIn features
            m_viewSelector = new AddinControlInfoProvider.ViewSelector(insiteAddInBase);
            localizedStringProvider = insiteAddInBase.ServiceProvider.GetLocalizedStringProvider();
            edsModel = new EDSModel(localizedStringProvider);
            edsPresenter = new EDSPresenter(edsModel);
            insiteErrorDisplay = insiteAddInBase.ServiceProvider.GetErrorDisplay();  // InSite Error facility
            insiteEventSubscriber = insiteAddInBase.ServiceProvider.GetEventSubscriber();  // InSite Event facility
        }



        public EDSAddIn()
        {
            this.InitializeMe();
        }

        //
        //Interface Implementation
        //
        public void Init(int GITCookie)
        {
            // Must pass the same GUID as the class's Guid attribute so the host matches this
            // component to its registration.
            insiteAddInBase.InitComponent(Guid.Parse("789B8373-7FC7-4D24-B50E-931FDDC118A5"), GITCookie);
        }

        /// <summary>
        /// Hands the model the kernel the host keeps under the Init cookie, then follows the
        /// connection from its present state on.
        /// </summary>
        public void Load()
        {
            kernel = (Torlalor.INSITE.Kernel.ECMServicesAPI.IECMServices)GlobalInterfaceTable.GetInterfaceFromGlobal(insiteAddInBase.GITCookie);
            edsModel.Initialize(kernel, null);
            SetUpEventHandling();
            RefreshConnectionState();
        }

        public void Unload()
        {
            // Releases the views held by the view selector when the host unloads the add-in.
            m_viewSelector.UnloadViewsInstance();   // This is needed to ensure proper shutdown.
            // The connection handlers leave the process's event facility when the add-in unloads.
            insiteEventSubscriber.UnsubscribeAll();
        }



        /// <summary>
        /// Subscribes connection handlers once. Calling this again would attach duplicates, so each
        /// event would be handled twice.
        /// </summary>
        private void SetUpEventHandling()
        {
            insiteEventSubscriber.ConnectionEstablished += new Proxies.ConnectionEstablishedHandler(OnConnectedEvent);
            insiteEventSubscriber.ConnectionTerminated += new Proxies.ConnectionTerminatedHandler(OnDisconnectedEvent);
        }

        private void OnConnectedEvent(object sender, Proxies.ConnectionEstablishedEventArgs e)
        {
            edsPresenter.ECMConnectionEstablished(e.ConnectionId.ToString(), ConnectionStatusEnum.CONNECTION_CONNECTED);
        }


        private void OnDisconnectedEvent(object sender, Proxies.ConnectionTerminatedEventArgs e)
        {
            edsPresenter.ECMConnectionTerminated(e.ConnectionId.ToString());
        }

        /// <summary>
        /// The kernel's active connection, when it is connected, as if it had just been established.
        /// </summary>
        private void RefreshConnectionState()
        {
            int connectionId = kernel.Connections.ActiveConnectionId;
            if (connectionId >= 0 && kernel.Connections.Get(connectionId).IsConnected)
            {
                edsPresenter.ECMConnectionEstablished(connectionId.ToString(), ConnectionStatusEnum.CONNECTION_CONNECTED);
            }
        }


        //
        // IAddIn interface procs
        //
        public IntPtr GetInterface(Guid guid)
        {
            // Only the view creator is given; any other GUID gets a null pointer.
            return guid == typeof(IViewCreator).GUID ? Marshal.GetIUnknownForObject((IViewCreator)this) : IntPtr.Zero;
        }

        // Can override the controls style flags
        private void DTCsViewControl_CreateParams()
        {
           

        }


        // Called when need to Build View for Display
        // The shell's IViewCreator passes the parent window as a long.
        public IViewMessageProcessor CreateView(long lhwndParent)
        {
            edsPresenter.PrepareView((int)lhwndParent, localizedStringProvider, insiteErrorDisplay);
            return this;
        }

        public IntPtr GetWindowICON()
        {
            return IntPtr.Zero;
        }

        // View must Process Windows Messages
        public void ProcessWndMessage(int msg)
        {
            edsPresenter.ProcessViewMsg(msg);
        }
    }
}
