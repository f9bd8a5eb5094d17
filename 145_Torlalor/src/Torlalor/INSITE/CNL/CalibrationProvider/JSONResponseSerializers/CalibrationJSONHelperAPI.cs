/*
 * Data contracts that DataContractJsonSerializer maps to the calibration service's JSON replies:
 * an access token, a download check with a status and file id, a calibration history entry, and a
 * revision entry. Each DataMember has no Name, so the JSON key must match the property name
 * exactly, including case, and every value is read as a string.
 */
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.CNL.CalibrationProvider.JSONResponseSerializers
{
    [DataContract]
    class AccessTokenInfo
    {
        string access_token_var;
        /// <summary>
        /// A key missing from the reply leaves the value null instead of failing, because no member
        /// here is marked IsRequired.
        /// </summary>
        [DataMember]
        public string access_token { get => access_token_var; set => access_token_var = value; }
    }

    [DataContract]
    class CalibrationDownloadCheckInfo
    {
        string statusCode_var;
        string fileId_var;
        [DataMember]
        public string statusCode { get => statusCode_var; set => statusCode_var = value; }
        [DataMember]
        public string fileId { get => fileId_var; set => fileId_var = value; }
    }

    /// <summary>
    /// ReadCalibrations reads a list of these and skips any entry whose statusCode does not equal
    /// StatusCodes.Success; the upper-case properties bind to the upper-case keys.
    /// </summary>
    [DataContract]
    class CalibrationHistoryInfo
    {
        string statusCode_var;

        string WARRANTABLE_var;

        string DESCRIPTION_var;

        string ESN_RANGE_var;

        string REVISION_DATE_var;

        string ecmCode_var;

        string CAMPAIGN_NUMBER_var;
        [DataMember]
        public string statusCode { get => statusCode_var; set => statusCode_var = value; }
        [DataMember]
        public string WARRANTABLE { get => WARRANTABLE_var; set => WARRANTABLE_var = value; }
        [DataMember]
        public string DESCRIPTION { get => DESCRIPTION_var; set => DESCRIPTION_var = value; }
        [DataMember]
        public string ESN_RANGE { get => ESN_RANGE_var; set => ESN_RANGE_var = value; }
        [DataMember]
        public string REVISION_DATE { get => REVISION_DATE_var; set => REVISION_DATE_var = value; }
        [DataMember]
        public string ecmCode { get => ecmCode_var; set => ecmCode_var = value; }
        [DataMember]
        public string CAMPAIGN_NUMBER { get => CAMPAIGN_NUMBER_var; set => CAMPAIGN_NUMBER_var = value; }
    }

    /// <summary>
    /// Holds a status, a revision number and an ECM code, all kept as strings in the same way as
    /// the other replies.
    /// </summary>
    [DataContract]
    class CalibrationRevisionInfo
    {
        string statusCode_var;
        string revisionNumber_var;
        string ecmCode_var;
        [DataMember]
        public string statusCode { get => statusCode_var; set => statusCode_var = value; }
        [DataMember]
        public string revisionNumber { get => revisionNumber_var; set => revisionNumber_var = value; }
        [DataMember]
        public string ecmCode { get => ecmCode_var; set => ecmCode_var = value; }
    }
}
