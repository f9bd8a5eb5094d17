using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>The passwords that a template transfer hands to the ECU.</summary>
    [ComVisible(true)]
    public struct PasswordsStruct
    {
    }
}
