namespace Torlalor.INSITE.SNAPLDR
{
    using System;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using CONMANEVENTSLib;
    using Torlalor.INSITE.AddIns.SNAPLDR.SNAPLDRAddin.Presenter;
    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.INSITE.CNL.Events.Proxies;
    using Torlalor.INSITE.CNL.Localization;
    using Torlalor.INSITE.CNL.SpecialFeatures;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;

    /// <summary>
    /// The add-in's page: waits for an ECM connection of the host's kernel, then shows the pop-up
    /// and the display values the presenter reads. The connection manager's events of the page's
    /// connection reach the presenter; its menu state requests grey the values while no ECM is
    /// connected.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A167DA10-F03E-457F-B7A5-ECC10615AB94")]
    [ProgId("Torlalor.SNAPLDRView.1")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class SNAPLDRView : ECMPropertyPage, ISNAPLDRView, IPresenterEventListener
    {
        private ISNAPLDRPresenter presenter;
        private ISNAPLDRModel model;
        private ConnectionEventsSource connectionEvents;

        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public SNAPLDRView()
        {
            InitializeComponent();
        }

        public event Action OnLoadUIPage;

        public event Action OnUnload;

        public event Action<ISNAPLDRModel> SetModel;

        public event Action<string, IErrorDisplay, object> OnInit;

        protected override void SetHelper(object pUnkHelper)
        {
            model = GetDocument<ISNAPLDRModel>(pUnkHelper);
        }

        /// <summary>
        /// Makes the presenter, hands it the kernel, the host and the model, and follows the
        /// connection the host opened.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            new SNAPLDRPresenter(this);
            OnInit?.Invoke(regKeyPath, errorDisplay, Kernel);
            presenter.InitApplication(Shell);
            SetModel?.Invoke(model);
            IConnection connection = ((IECMServices)Kernel).Connections.Get(((ECMPropertyPageHelper)Helper).ConnectionId);
            connectionEvents = new ConnectionEventsSource(connection);
            connectionEvents.ConnectionEstablished += (sender, e) => OnUIThread(() => presenter.ECMConnectionEstablished(e.ConnectionId.ToString(CultureInfo.InvariantCulture), ConnectionStatusEnum.CONNECTION_CONNECTED));
            connectionEvents.ConnectionTerminated += (sender, e) => OnUIThread(() => presenter.ECMConnectionTerminated(e.ConnectionId.ToString(CultureInfo.InvariantCulture)));
            Activated += delegate
            {
                if (lblValues.Visible)
                {
                    OnLoadUIPage?.Invoke();
                }
            };
        }

        protected override void UnLoad()
        {
            connectionEvents?.Dispose();
            OnUnload?.Invoke();
        }

        public void InitializeStringProvider(ILocalizedStringProvider _stringProvider)
        {
            Text = lblTitle.Text = _stringProvider.GetString("Title");
            lblMessage.Text = _stringProvider.GetString("WaitingForConnection");
        }

        /// <summary>
        /// Shows the page's values in place of the waiting message.
        /// </summary>
        public void DisplaySNAPLDRUI(string Argument)
        {
            lblValues.Text = Argument;
            lblValues.Enabled = lblValues.Visible = true;
            lblMessage.Visible = false;
        }

        public DialogResult DisplayPopUpBeforeLoadingUI(string PopUpBeforeLoadingUI, string PopUpTitle)
        {
            return MessageBox.Show(this, PopUpBeforeLoadingUI, PopUpTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
        }

        public void SetPresenter(ISNAPLDRPresenter presenter)
        {
            this.presenter = presenter;
            ((IPresenterEventPublisher)presenter).MenuBarStateRefreshRequested += IPresenterEventPublisher_MenuBarStateRefreshRequested;
        }

        /// <summary>
        /// The values stay readable only while the add-in is available (an ECM connected).
        /// </summary>
        public void IPresenterEventPublisher_MenuBarStateRefreshRequested(object sender, EventArgs e)
        {
            lblValues.Enabled = presenter.IsSNAPLDRAddinMenuAvailable();
        }

        private void OnUIThread(Action action)
        {
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
