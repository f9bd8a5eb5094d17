namespace Torlalor.Insite.AddIns.EDS.Presenter
{
    using System;
    using System.Collections.Generic;
    using System.Resources;
    using System.Windows.Forms;
    using Torlalor.Insite.AddIns.EDS.Model;
    using Torlalor.Insite.AddIns.EDS.View;
    using Torlalor.INSITE.CNL.Common;
    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.INSITE.CNL.Events;
    using Torlalor.INSITE.CNL.Factory;
    using Torlalor.INSITE.CNL.FaultDataProvider;
    using Torlalor.INSITE.CNL.Localization;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using Torlalor.INSITE.MessageLogger;
    using CONMANEVENTSLib;
    using Torlalor.Insite.AddIns.EDS.Presenter;
    using Properties;

    /// <summary>
    /// EDSPresenter Class.
    /// </summary>
    public class EDSPresenter : IEDSPresenter
    {
        /// <summary>
        /// EDS Model.
        /// </summary>
        private IEDSModel edsModel;

        /// <summary>
        /// Resource Manager for the current Culture
        /// </summary>
        private ILocalizedStringProvider m_stringProvider = null;

        /// <summary>
        /// Error Display Service.
        /// </summary>
        private IErrorDisplay errorDisplay;

        /// <summary>
        /// Form hosting the EDS view
        /// </summary>
        private ModelessFormBase modelessFormBase;

        /// <summary>
        /// Saved status value
        /// </summary>
        private string savedFlagStatus;

        /// <summary>
        /// Initializes a new instance of the EDSPresenter class.
        /// </summary>
        /// <param name="edsModel">EDSModel Object</param>
        public EDSPresenter(IEDSModel edsModel)
        {
            this.edsModel = edsModel;
        }

        /// <summary>
        /// To Pass the STL Handle Through the Presenter and through the Model to get The Control.
        /// </summary>
        /// <param name="hwndParent">Window Handle of the STL Panel</param>
        /// <param name="stringProvider">STL LocalizedStringProvider to be passed</param>
        /// <param name="errorDisplay">Handle to Display Messageboxes</param>
        public void PrepareView(int hwndParent, ILocalizedStringProvider stringProvider, IErrorDisplay errorDisplay)
        {
            this.m_stringProvider = stringProvider;
            this.errorDisplay = errorDisplay;
            this.modelessFormBase = new ModelessFormBase();
            this.modelessFormBase.ShowForm(hwndParent, this);
            this.CheckConnectionStatus();
        }

        /// <summary>
        /// Gets the Variables From the Model and return to View.
        /// </summary>
        /// <returns>Dictionary Variable</returns>
        public Dictionary<string, string> GetECMParameters()
        {
            return this.edsModel.GetECMParameters();
        }

        /// <summary>
        /// Return the Faults to he view
        /// </summary>
        /// <returns>Prioritized fault list</returns>
        public List<FaultInformation> GetPrioritizedFaultCodes()
        {
            return this.edsModel.GetPrioritizedFaultCodes();
        }

        /// <summary>
        /// To Call the Private Error Display Function
        /// </summary>
        public void DisplayErrorMessage(StringIdProvider enumId)
        {
            this.errorDisplay.Show(this.GetText(enumId), this.GetText(StringIdProvider.ViewBarName));
        }

        /// <summary>
        /// To get the Server Error from the model
        /// </summary>
        /// <returns>Server Error Message</returns>
        public string Servererror()
        {
            // The page the EDS server sent: an XML body (after its 3-character mark) is its error.
            WebBrowser browser = this.modelessFormBase == null ? null : this.modelessFormBase.EdsView.EdsBrowser;
            return browser == null || browser.Document == null ? null : browser.DocumentText;
        }

        /// <summary>
        /// To get the File name URL followed by hash value to AddIn UI
        /// </summary>
        /// <returns>Returns File name URL</returns>
        public string GetEDSWebLink()
        {
            return this.edsModel.GetEDSWebLink();
        }

        /// <summary>
        /// process EDS view Message from the View
        /// </summary>
        /// <param name="msg">EDS View Message</param>
        void IEDSPresenter.ProcessViewMsg(int msg)
        {
            if (this.modelessFormBase != null)
            {
                this.modelessFormBase.ResizeView();
            }
        }

        /// <summary>
        /// to check the connection status
        /// </summary>
        private void CheckConnectionStatus()
        {
            if (this.modelessFormBase == null)
            {
                return;
            }

            string link = null;
            if (this.savedFlagStatus == ConnectionStatusEnum.CONNECTION_CONNECTED.ToString())
            {
                try
                {
                    link = this.GetEDSWebLink();
                }
                catch (Exception ex)
                {
                    Logger.Log(MessageType.Error, ex.Message);
                    this.DisplayErrorMessage(StringIdProvider.InternalError);
                }
            }
            this.modelessFormBase.ShowLink(link);
        }

        /// <summary>
        /// The text of a string id from the add-in's string table.
        /// </summary>
        private string GetText(StringIdProvider id)
        {
            return this.m_stringProvider.GetString(((int)id).ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// When an ECM connection is established this method is called.
        /// </summary>
        /// <param name="connectionId">Identifies the connection.</param>
        /// <param name="status">Status of the connection.</param>
        public void ECMConnectionEstablished(string connectionId, ConnectionStatusEnum status)
        {
            this.edsModel.SetConnectionId(int.Parse(connectionId, System.Globalization.CultureInfo.InvariantCulture));
            this.savedFlagStatus = status.ToString();
            this.CheckConnectionStatus();
        }

        /// <summary>
        /// When an ECM connection is terminated this method is called.
        /// </summary>
        /// <param name="connectionId">Identifies the connection.</param>
        public void ECMConnectionTerminated(string connectionId)
        {
            this.savedFlagStatus = ConnectionStatusEnum.CONNECTION_DISCONNECTED.ToString();
            this.CheckConnectionStatus();
        }
    }
}
