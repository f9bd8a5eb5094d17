/*
 * Abstract, COM-visible base holding the settings shared by every connection kind: connection
 * string, tool identifiers, password data, tool family and a CBF path. Each property is a plain
 * get/set over a protected field, with no checks or conversion. Only ConnectionType is abstract,
 * so each concrete subclass reports which kind of connection it configures.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Base class for ECM connection configurations
    /// </summary>
    [Guid("9906722A-7654-4B66-8C11-A884E9E07F10")]
    [ComVisible(true)]
    public abstract class ConnectionConfiguration : IConnectionConfiguration
    {
        /// <summary>
        /// Protected so subclasses can set values directly; with no initializers, strings start
        /// null and numbers start at zero.
        /// </summary>
        protected string _connectionString;
        protected uint _toolInstance;
        protected uint _toolVersion;
        protected uint _toolId;
        protected PasswordType _passwordType;
        protected string _password;
        protected string _masterPassword;
        protected string _toolFamily;
        protected string _CBF_Path;

        public abstract ConnectionType ConnectionType { get; }

        /// <summary>
        /// Leaves every field at its default until callers set the properties.
        /// </summary>
        public ConnectionConfiguration()
        {
        }

        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public uint ToolInstance
        {
            get { return _toolInstance; }
            set { _toolInstance = value; }
        }

        public uint ToolVersion
        {
            get { return _toolVersion; }
            set { _toolVersion = value; }
        }
        public uint ToolId
        {
            get { return _toolId; }
            set { _toolId = value; }
        }

        public PasswordType PasswordType
        {
            get { return _passwordType; }
            set { _passwordType = value; }
        }

        /// <summary>
        /// Password and MasterPassword are stored as given; nothing here ties either one to
        /// PasswordType.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        public string MasterPassword
        {
            get { return _masterPassword; }
            set { _masterPassword = value; }
        }

        public string ToolFamily
        {
            get { return _toolFamily; }
            set { _toolFamily = value; }
        }
        public string CBF_Path
        {
            get { return _CBF_Path; }
            set { _CBF_Path = value; }
        }    }

}
