using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Torlalor.SecureCSSComponent.Serializers
{
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [XmlRoot(Namespace = "http://tempuri.org/CSSServerConfigSchema.xsd", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "http://tempuri.org/CSSServerConfigSchema.xsd")]
    public class CSSServerConfigData
    {
        private string cSSAuthenticationUrlField;
        private string cSSDataRequestUrlField;
        private string cSSRequestAckUrlField;
        private string consumerKeyField;
        private string consumerSecretField;
        private string userNameField;
        private string passwordField;
        private string tokenField;
        private string serialNumberField;

        public string CSSAuthenticationUrl
        {
            get { return this.cSSAuthenticationUrlField; }
            set { this.cSSAuthenticationUrlField = value; }
        }

        public string CSSDataRequestUrl
        {
            get { return this.cSSDataRequestUrlField; }
            set { this.cSSDataRequestUrlField = value; }
        }

        public string CSSRequestAckUrl
        {
            get { return this.cSSRequestAckUrlField; }
            set { this.cSSRequestAckUrlField = value; }
        }

        public string ConsumerKey
        {
            get { return this.consumerKeyField; }
            set { this.consumerKeyField = value; }
        }

        public string ConsumerSecret
        {
            get { return this.consumerSecretField; }
            set { this.consumerSecretField = value; }
        }

        public string UserName
        {
            get { return this.userNameField; }
            set { this.userNameField = value; }
        }

        public string Password
        {
            get { return this.passwordField; }
            set { this.passwordField = value; }
        }

        public string Token
        {
            get { return this.tokenField; }
            set { this.tokenField = value; }
        }

        public string SerialNumber
        {
            get { return this.serialNumberField; }
            set { this.serialNumberField = value; }
        }
    }
}
