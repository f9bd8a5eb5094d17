using System.Collections.Generic;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.Insite.AddIns.EDS.Model;
using ADDINFACTORYAPILib;
using CONMANEVENTSLib;

namespace Torlalor.Insite.AddIns.EDS.Presenter
{
    /// <summary>
    /// Interface for the EDSPresenter class
    /// </summary>
    public interface IEDSPresenter
    {
        /// <summary>
        /// Prepares the view.
        /// </summary>
        /// <param name="hwndParent">The HWND parent.</param>
        /// <param name="stringProvider">The string provider.</param>
        /// <param name="errorDisplay">The error display.</param>
        void            PrepareView(int hwndParent, ILocalizedStringProvider stringProvider, IErrorDisplay errorDisplay);

        /// <summary>
        /// Processes the message from the view.
        /// </summary>
        /// <param name="msg">The message.</param>
        void            ProcessViewMsg(int msg);

        /// <summary>
        /// Gets the ECM Parameters.
        /// </summary>
        /// <returns>dictionary</returns>
        Dictionary<string, string> GetECMParameters();

        /// <summary>
        /// Gets the EDS Prioritized Fault Codes
        /// </summary>
        /// <returns>fault codes list</returns>
        List<FaultInformation> GetPrioritizedFaultCodes();

        /// <summary>
        /// Displays the error message.
        /// </summary>
        /// <param name="enumId">The string Id.</param>
        void DisplayErrorMessage(StringIdProvider enumId);

        /// <summary>
        /// Gets the EDS Web link.
        /// </summary>
        /// <returns>string</returns>
        string GetEDSWebLink();
        /// <summary>
        /// Connection established event health indicator status 
        /// </summary>
        /// <param name="connectionId">The connection ID.</param>
        /// <param name="status">The connection status.</param>
        void ECMConnectionEstablished(string connectionId, ConnectionStatusEnum status);

        /// <summary>
        /// Connection terminated event health indicator status 
        /// </summary>
        /// <param name="connectionId">The connection ID.</param>
        void ECMConnectionTerminated(string connectionId);

        /// <summary>
        /// Gets the server error.
        /// </summary>
        /// <returns>string</returns>
        string          Servererror();
    }
}
