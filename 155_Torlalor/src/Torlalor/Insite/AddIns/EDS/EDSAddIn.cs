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

        public void Load()
        {

        }

        public void Unload()
        {
            // Releases the views held by the view selector when the host unloads the add-in.
            m_viewSelector.UnloadViewsInstance();   // This is needed to ensure proper shutdown.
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
          
        }


        private void OnDisconnectedEvent(object sender, Proxies.ConnectionTerminatedEventArgs e)
        {
           
        }

        private void RefreshConnectionState()
        {

        }


        //
        // IAddIn interface procs
        //
        public IntPtr GetInterface(Guid guid)
        {
            // Returns a null pointer for every GUID, so no extra interface is exposed.
            return IntPtr.Zero;
        }

        // Can override the controls style flags
        private void DTCsViewControl_CreateParams()
        {
           

        }


        // Called when need to Build View for Display
        public IViewMessageProcessor CreateView(int lhwndParent)
        {
            // Returns null, so no view is built for the given parent window.
            return null;
        }

        public IntPtr GetWindowICON()
        {
            return IntPtr.Zero;
        }

        // View must Process Windows Messages
        public void ProcessWndMessage(int msg)
        {
            
        }
    }
}
