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
        }

        /// <summary>
        /// To Pass the STL Handle Through the Presenter and through the Model to get The Control.
        /// </summary>
        /// <param name="hwndParent">Window Handle of the STL Panel</param>
        /// <param name="stringProvider">STL LocalizedStringProvider to be passed</param>
        /// <param name="errorDisplay">Handle to Display Messageboxes</param>
        public void PrepareView(int hwndParent, ILocalizedStringProvider stringProvider, IErrorDisplay errorDisplay)
        {            
        }

        /// <summary>
        /// Gets the Variables From the Model and return to View.
        /// </summary>
        /// <returns>Dictionary Variable</returns>
        public Dictionary<string, string> GetECMParameters()
        {            
            // Callers receive null rather than an empty dictionary, so they have to check for null
            // before reading parameters.
            return null;
        }

        /// <summary>
        /// Return the Faults to he view
        /// </summary>
        /// <returns>Prioritized fault list</returns>
        public List<FaultInformation> GetPrioritizedFaultCodes()
        {            
            // Null is returned instead of an empty list; callers iterating the faults have to
            // handle that case.
            return null;
        }

        /// <summary>
        /// To Call the Private Error Display Function
        /// </summary>
        public void DisplayErrorMessage(StringIdProvider enumId)
        {            
        }

        /// <summary>
        /// To get the Server Error from the model
        /// </summary>
        /// <returns>Server Error Message</returns>
        public string Servererror()
        {            
            // A null result makes IsValidXml in the view return false, so the page is treated as
            // loaded without a server error.
            return null;
        }

        /// <summary>
        /// To get the File name URL followed by hash value to AddIn UI
        /// </summary>
        /// <returns>Returns File name URL</returns>
        public string GetEDSWebLink()
        {            
            // The web link is null, so any caller that navigates to it needs a null check first.
            return null;
        }

        /// <summary>
        /// process EDS view Message from the View
        /// </summary>
        /// <param name="msg">EDS View Message</param>
        void IEDSPresenter.ProcessViewMsg(int msg)
        {          
        }

        /// <summary>
        /// to check the connection status
        /// </summary>
        private void CheckConnectionStatus()
        {          
        }       

        /// <summary>
        /// When an ECM connection is established this method is called.
        /// </summary>
        /// <param name="connectionId">Identifies the connection.</param>
        /// <param name="status">Status of the connection.</param>
        public void ECMConnectionEstablished(string connectionId, ConnectionStatusEnum status)
        {
        }

        /// <summary>
        /// When an ECM connection is terminated this method is called.
        /// </summary>
        /// <param name="connectionId">Identifies the connection.</param>
        public void ECMConnectionTerminated(string connectionId)
        {
           
        }
    }
}
