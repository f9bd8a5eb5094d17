using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45
{
    /// <summary>
    /// Configuration of a J1939 pass-through connection, the one the J1939 communication library
    /// serves; made from the configuration the connection was asked for.
    /// </summary>
    public sealed class J1939PassthruConnectionConfiguration : ConnectionConfiguration
    {
        public J1939PassthruConnectionConfiguration(IConnectionConfiguration configuration)
        {
            _connectionString = configuration.ConnectionString;
            _toolInstance = configuration.ToolInstance;
            _toolVersion = configuration.ToolVersion;
            _toolId = configuration.ToolId;
            _passwordType = configuration.PasswordType;
            _password = configuration.Password;
            _masterPassword = configuration.MasterPassword;
            _toolFamily = configuration.ToolFamily;
            _CBF_Path = configuration.CBF_Path;
        }

        public override ConnectionType ConnectionType
        {
            get { return ConnectionType.J1939Passthru; }
        }
    }
}
