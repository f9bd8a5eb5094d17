/*
 * Maps a token reply and sign-in details for data-contract serialization. The DataMember
 * attributes sit on the private members, so the serialized names are their lowercase, underscored
 * names. Code in the assembly uses the public PascalCase wrappers instead, which carry no
 * attribute and are not serialized again.
 */
using System.Runtime.Serialization;

namespace Torlalor.SecureCSSComponent.Serializers
{
    [DataContract]
    internal class CSSAuthorizationToken
    {
        /// <summary>
        /// The field itself is the data member, so its serialized name is access_token. The
        /// AccessToken wrapper reads and writes this same field.
        /// </summary>
        [DataMember]
        private string access_token;
        /// <summary>
        /// Private auto-properties can be data members as well. Each one serializes under its own
        /// name, for example instance_url or token_type.
        /// </summary>
        [DataMember]
        private string instance_url { get; set; }
        [DataMember]
        private string id { get; set; }
        [DataMember]
        private string token_type { get; set; }
        [DataMember]
        private string issued_at { get; set; }
        [DataMember]
        private string signature { get; set; }
        /// <summary>
        /// The sign-in credentials, sent with the sign-in post.
        /// </summary>
        [DataMember]
        private string apikey { get; set; }
        /// <summary>
        /// Username, password and accsid share the contract with the token fields. One instance can
        /// therefore carry credentials as well as the returned token, and any of them may stay
        /// null.
        /// </summary>
        [DataMember]
        private string username { get; set; }
        [DataMember]
        private string password { get; set; }
        [DataMember]
        private string accsid { get; set; }

        /// <summary>
        /// Each wrapper only reads or writes its private member, with no checks or conversion.
        /// Setting AccessToken changes what is serialized as access_token.
        /// </summary>
        public string AccessToken
        {
            get { return this.access_token; }
            set { this.access_token = value; }
        }

        public string InstanceURL
        {
            get { return this.instance_url; }
            set { this.instance_url = value; }
        }

        public string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string TokenType
        {
            get { return this.token_type; }
            set { this.token_type = value; }
        }

        public string IssuedAt
        {
            get { return this.issued_at; }
            set { this.issued_at = value; }
        }

        public string Signature
        {
            get { return this.signature; }
            set { this.signature = value; }
        }

        public string Apikey
        {
            get { return this.apikey; }
            set { this.apikey = value; }
        }

        public string Username
        {
            get { return this.username; }
            set { this.username = value; }
        }

        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        public string ACCSID
        {
            get { return this.accsid; }
            set { this.accsid = value; }
        }
    }
}
