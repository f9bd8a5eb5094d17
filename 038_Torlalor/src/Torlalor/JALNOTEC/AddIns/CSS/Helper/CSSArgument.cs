using System;

namespace Torlalor.JALNOTEC.AddIns.CSS.Helper
{
    /// <summary>
    /// Class used as the communication bridge to communicate to CSS Server, with all the
    /// arguments used to pass the details.
    /// </summary>
    public class CSSArgument
    {
        #region private members

        //Member to hold the jobOrder id assigned to a technician on CSS server.
        private string m_CSSJobOrderId = "";

        //Member to hold the customer name
        private string m_customerName = "";

        //Member to hold the technician name who is currently using this product.
        private string m_technicianName = "";

        //Member to hold the session id of current CSS session, CSS session means on which 
        //XCELL is being used by CSS.
        private string m_sessionID = "";

        //Member to hold the Temp Job order flag. If this is true then the job order id is temp and 
        //the user needs to provide a permanent job order id.
        private bool m_IsTempCssJobId = false;

        /// <summary>
        /// Customer guid from the CSS server; see CGUID.
        /// </summary>
        private string m_CGUID = "";

        #endregion

        #region REadonly Properties

        /// <summary>
        /// Gets the CSS Job order id.
        /// </summary>
        public string CSSJobOrderId
        {
            get { return m_CSSJobOrderId; }
        }

        /// <summary>
        /// Gets the customer name
        /// </summary>
        public string CSSCustomerName
        {
            get { return m_customerName; }
        }

        /// <summary>
        /// Gets the technician name.
        /// </summary>
        public string CSSTechnicianName
        {
            get { return m_technicianName; }
        }

        /// <summary>
        /// Gets the JALNOTEC session id used by CSS to send messages.
        /// </summary>
        public string CSSSessionId
        {
            get { return m_sessionID; }
        }

        /// <summary>
        /// Gets whether the job order id is temporary or permanent.
        /// </summary>
        public bool IsTempCssJobId
        {
            get { return m_IsTempCssJobId; }
        }

        /// <summary>
        /// Gets the customer guid id received from CSS server. This is a unique id given by CSS
        /// server to identify a particular EXCEL client using this product.
        /// </summary>
        public string CGUID
        {
            get { return m_CGUID; }
        }

        #endregion

        /// <summary>
        /// Creates a Instance of CSSArgument with Null Or Empty values 
        /// </summary>
        public CSSArgument()
        {
        }

        /// <summary>
        /// Fills the members with the values provided in the raw string.
        /// </summary>
        /// <param name="rawCSSRequest">Raw string containing all the arguments delimited by '%~&amp;'.</param>
        public void SetRawCSSArguments(string rawCSSRequest)
        {
            // Split keeps empty fields (StringSplitOptions.None), so a field left blank still
            // holds its slot and the positions below stay fixed. A null rawCSSRequest throws here.
            String[] argumentList = rawCSSRequest.Split(new string[] { "%~&" }, StringSplitOptions.None);
            // Only a request with exactly six fields is applied; any other count leaves every
            // member as it was, with no error or signal, so IsValid() is the way to find out
            // whether anything was filled.
            if (argumentList.Length == 6)
            {
                m_sessionID = argumentList[0];
                m_CSSJobOrderId = argumentList[1];
                // Index 2 carries the temp flag, so the customer name sits at index 3, not 2; this
                // order differs from the parameter order of SetCSSArguments.
                m_customerName = argumentList[3];
                m_technicianName = argumentList[4];
                m_CGUID = argumentList[5];

                // Only "1" or "true" (any case), after trimming, marks the id as temporary; "0", an
                // empty field and any other text all count as permanent.
                if (argumentList[2].Trim() == "1" || string.Equals(argumentList[2].Trim(), bool.TrueString, StringComparison.OrdinalIgnoreCase))
                {
                    m_IsTempCssJobId = true;
                }
                else
                {
                    m_IsTempCssJobId = false;
                }
            }
        }

        /// <summary>
        /// Fills the local memebers from the provided arguments.
        /// </summary>
        /// <param name="cssJobOrderId">CSS job order id given by XCELL</param>
        /// <param name="customerName">name of the customer, read only property.</param>
        /// <param name="technicianName">name of the technician using this product, read only property.</param>
        /// <param name="sessionId">session id representing the current CSS session on XCELL.</param>
        /// <param name="isTempCssJobId">whether the job order id is temporary or not.</param>
        public void SetCSSArguments(string cssJobOrderId, string customerName, string technicianName, string sessionId, bool isTempCssJobId, string cGUID)
        {
            m_CSSJobOrderId = cssJobOrderId;
            m_customerName = customerName;
            m_technicianName = technicianName;
            m_sessionID = sessionId;
            m_CGUID = cGUID;

            // Both cases copy the parameter as it is, so this has the same effect as assigning
            // isTempCssJobId directly.
            switch (isTempCssJobId)
            {
                case true:
                    m_IsTempCssJobId = true;
                    break;
                case false:
                    m_IsTempCssJobId = false;
                    break;
            }
        }

        /// <summary>
        /// Returns all the property as a delimited string.
        /// </summary>
        /// <returns>a '%~&amp;' delimited string</returns>
        public override string ToString()
        {
            // The flag is written as bool text ("True"/"False"), which SetRawCSSArguments
            // reads back as the same temporary or permanent state.
            // Also note field 3 here is customer name, matching the parse order.
            return (m_sessionID + "%~&" + m_CSSJobOrderId + "%~&" + IsTempCssJobId + "%~&" + m_customerName + "%~&" + m_technicianName + "%~&" + m_CGUID);
        }

        /// <summary>
        /// Validates whether the object is properly initialized by validating whether all the 
        /// properties have valid data or not.
        /// </summary>
        /// <returns>Validation enum value</returns>
        public CSSRequestValidityType IsValid()
        {
            // Only the job order id and session id are checked; customer name, technician name and
            // CGUID may be empty and the request still counts as OK.
            if (string.IsNullOrEmpty(m_CSSJobOrderId) ||
                string.IsNullOrEmpty(m_sessionID))
            {
                return CSSRequestValidityType.Not_OK;
            }
            else
            {
                return CSSRequestValidityType.OK;
            }
        }

    }
}
