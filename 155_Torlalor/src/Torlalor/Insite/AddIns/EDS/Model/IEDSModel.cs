using System.Collections.Generic;
using Torlalor.INSITE.CNL.CSSHelperComponent;
using Torlalor.INSITE.CNL.AddInFramework;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.Insite.AddIns.EDS.Model
{
    /// <summary>
    /// EDS Model Interface.
    /// </summary>
    public interface IEDSModel
    {
        #region Public Methods
        /// <summary>
        /// Initializes the addIn to work with the kernel.
        /// </summary>
        /// <param name="kernel">Insite kernel</param>
        /// <param name="shell">Insite shell</param>
        void Initialize(object kernel, object shell);

        /// <summary>
        /// Gets the ECM Parameters.
        /// </summary>
        /// <returns>dictionary</returns>
        Dictionary<string,string> GetECMParameters();

        /// <summary>
        /// Gets the Web link
        /// </summary>
        /// <returns>string</returns>
        string GetEDSWebLink();

        /// <summary>
        /// Gets the EDS Prioritized Fault Codes
        /// </summary>
        /// <returns>fault information instance</returns>
        List<FaultInformation> GetPrioritizedFaultCodes();

        /// <summary>
        /// Sets the Connection ID
        /// </summary>
        void SetConnectionId(int connectionId);

        #endregion
    }
}
