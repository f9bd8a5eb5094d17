/*
 * Carries a reply with a status, a TMS value, an error code and description, and a temporary job
 * id, all as strings that data-contract serialization fills.
 */
using System.Runtime.Serialization;

namespace Torlalor.SecureCSSComponent.Serializers
{
    [DataContract]
    public class CSSResponseData
    {
        private string status;
        private string tms;
        private string errorCode;
        private string errorDescription;
        private string tempJobId;

        /// <summary>
        /// Here DataMember is on the public properties, so the serialized names are Status, TMS,
        /// Error_Code, Error_Description and TempJobId. The private backing fields are not
        /// serialized.
        /// </summary>
        [DataMember]
        public string Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        [DataMember]
        public string TMS
        {
            get { return this.tms; }
            set { this.tms = value; }
        }

        [DataMember]
        public string Error_Code
        {
            get { return this.errorCode; }
            set { this.errorCode = value; }
        }

        [DataMember]
        public string Error_Description
        {
            get { return this.errorDescription; }
            set { this.errorDescription = value; }
        }

        [DataMember]
        public string TempJobId
        {
            get { return this.tempJobId; }
            set { this.tempJobId = value; }
        }
    }
}
