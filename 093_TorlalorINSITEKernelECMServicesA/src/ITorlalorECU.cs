/*
 * Extends IECU with a harness key instance and status, a service marketing name and a visibility
 * flag, all of them read-only.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>A Torlalor ECM found on a connection.</summary>
    [ComVisible(true)]
    public interface ITorlalorECU : IECU
    {
        int HarnessKeyECMInstance { get; }

        int HarnessKeyStatus { get; }

        string ServiceECMMarketingName { get; }

        bool Visible { get; }
    }
}
