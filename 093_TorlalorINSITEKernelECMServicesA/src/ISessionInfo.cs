/*
 * Settable, COM-visible data for a communication session: free-form session text, a password with
 * its type and encryption level, and four unsigned tool values (family, id, instance and version).
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Tool and password information for a communication session.</summary>
    [ComVisible(true)]
    public interface ISessionInfo
    {
        string SessionInformation { get; set; }

        string Password { get; set; }

        PasswordType PasswordType { get; set; }

        int EncryptionLevel { get; set; }

        uint ToolFamily { get; set; }

        uint ToolId { get; set; }

        uint ToolInstance { get; set; }

        uint ToolVersion { get; set; }
    }
}
