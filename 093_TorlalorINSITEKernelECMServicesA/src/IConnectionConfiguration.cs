using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Settings for opening a connection; the base of the physical, simulator and image configurations.</summary>
    [ComVisible(true)]
    public interface IConnectionConfiguration
    {
        ConnectionType ConnectionType { get; }

        string ConnectionString { get; set; }

        uint ToolInstance { get; set; }

        uint ToolVersion { get; set; }

        uint ToolId { get; set; }

        PasswordType PasswordType { get; set; }

        string Password { get; set; }

        string MasterPassword { get; set; }

        string ToolFamily { get; set; }

        string CBF_Path { get; set; }
    }
}
