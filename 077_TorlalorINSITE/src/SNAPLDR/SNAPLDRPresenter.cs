namespace Torlalor.INSITE.SNAPLDR
{
    using System;
    using System.Globalization;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;
    using CONMANEVENTSLib;
    using Torlalor.INSITE.AddIns.SNAPLDR.SNAPLDRAddin.Presenter;
    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.INSITE.CNL.Localization;

    /// <summary>
    /// Joins the add-in's view and model: on an ECM connection it asks the user (the pop-up) and
    /// then shows the page with the display values and units read from the ECM; an ECM of detect
    /// type 135 is then taken over: the other add-ins are closed and the production connection is
    /// dropped. Each connection change asks the add-in to refresh its menu state.
    /// </summary>
    public class SNAPLDRPresenter : ISNAPLDRPresenter, IPresenterEventPublisher
    {
        /// <summary>
        /// The tokens the page shows (the part names none): the sample ECM's engine speed and
        /// coolant temperature, with the resource names of their labels.
        /// </summary>
        internal static readonly string[,] DisplayTokens = { { "1179649", "EngineSpeed" }, { "1179650", "CoolantTemperature" } };

        private readonly ISNAPLDRView view;
        private ISNAPLDRModel model;
        private IErrorDisplay errorDisplay;
        private ILocalizedStringProvider stringProvider;
        private object application;

        public SNAPLDRPresenter(ISNAPLDRView view)
        {
            this.view = view;
            view.OnInit += OnInit;
            view.SetModel += SetModel;
            view.OnLoadUIPage += LoadUIPage;
            view.OnUnload += Unload;
            view.SetPresenter(this);
        }

        public event EventHandler MenuBarStateRefreshRequested;

        public object Kernel { get; set; }

        /// <summary>
        /// Keeps the host application and gives the view the add-in's texts.
        /// </summary>
        public void InitApplication(object application)
        {
            this.application = application;
            stringProvider = new LocalizedStringProvider { StringTable = new ResourceManager("Torlalor.INSITE.SNAPLDR.SNAPLDRResources", typeof(SNAPLDRPresenter).Assembly) };
            view.InitializeStringProvider(stringProvider);
        }

        /// <summary>
        /// Reads the display values and units and shows them on the page; a read that fails is
        /// reported on the error display.
        /// </summary>
        public void LoadUIPage()
        {
            var text = new StringBuilder();
            try
            {
                for (int row = 0; row < DisplayTokens.GetLength(0); row++)
                {
                    string token = DisplayTokens[row, 0];
                    string value = model.IsReadBlocked(int.Parse(token, CultureInfo.InvariantCulture))
                        ? stringProvider.GetString("ReadBlocked")
                        : model.GetDisplayValue(token) + " " + model.GetUnitShortName(token);
                    text.AppendLine(stringProvider.GetString(DisplayTokens[row, 1]) + ": " + value.Trim());
                }
            }
            catch (Exception ex)
            {
                errorDisplay.ShowError(ex);
                return;
            }
            view.DisplaySNAPLDRUI(text.ToString());
        }

        public bool IsSNAPLDRAddinMenuAvailable()
        {
            return model != null && model.CheckConnection();
        }

        /// <summary>
        /// The pop-up first: the page is shown only when the user accepts it; then an ECM of detect
        /// type 135 is taken over.
        /// </summary>
        public void ShowSNAPLDRAddin()
        {
            if (view.DisplayPopUpBeforeLoadingUI(stringProvider.GetString("PopUpBeforeLoadingUI"), stringProvider.GetString("PopUpTitle")) != DialogResult.OK)
            {
                return;
            }
            LoadUIPage();
            if (model.IsDetectType135())
            {
                model.closeALLAddin();
                model.DisconnectProductionConnection();
            }
        }

        /// <summary>
        /// Hands the model the kernel and the host application.
        /// </summary>
        public void SetModel(ISNAPLDRModel SNAPLDRModel)
        {
            model = SNAPLDRModel;
            model.Initialize(Kernel, application);
        }

        public void OnBackButtonClick()
        {
            LoadUIPage();
        }

        public void Unload()
        {
            view.OnInit -= OnInit;
            view.SetModel -= SetModel;
            view.OnLoadUIPage -= LoadUIPage;
            view.OnUnload -= Unload;
            model = null;
        }

        public void ECMConnectionEstablished(string connectionId, ConnectionStatusEnum status)
        {
            if (status != ConnectionStatusEnum.CONNECTION_CONNECTED || model == null)
            {
                return;
            }
            model.SetConnectionId(int.Parse(connectionId, CultureInfo.InvariantCulture));
            MenuBarStateRefreshRequested?.Invoke(this, EventArgs.Empty);
            if (IsSNAPLDRAddinMenuAvailable())
            {
                ShowSNAPLDRAddin();
            }
        }

        public void ECMConnectionTerminated(string connectionId)
        {
            MenuBarStateRefreshRequested?.Invoke(this, EventArgs.Empty);
        }

        private void OnInit(string registryPath, IErrorDisplay errorDisplay, object kernel)
        {
            this.errorDisplay = errorDisplay;
            Kernel = kernel;
        }
    }
}
