/*
 * Settable, COM-visible record of what is known about one ECU on a connection. It covers the
 * identity and datalink fields that IECU exposes, plus harness key values, the ECU's parent and
 * child source addresses, three flags and a torque curve configuration string. Every property has
 * a setter, so whoever fills the record can change any value at any time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>The properties of one ECU found on a connection: its address, type and identity.</summary>
    [ComVisible(true)]
    public interface IECUProperties
    {
        bool Consumed { get; set; }

        string ProductId { get; set; }

        double ECMVersion { get; set; }

        int SourceAddress { get; set; }

        RunLocation RunLocation { get; set; }

        int DetectType { get; set; }

        GTISLevel GTISLevel { get; set; }

        ECUHierarchy HierarchyState { get; set; }

        string ECUId { get; set; }

        int HarnessKeyStatus { get; set; }

        int HarnessKeyECMInstance { get; set; }

        string ECMPhase { get; set; }

        string ECUName { get; set; }

        string ECMPartNumber { get; set; }

        int ECMSerialNumber { get; set; }

        ECMState ECMState { get; set; }

        int ParentSourceAddress { get; set; }

        List<int> ChildSourceAddressList { get; set; }

        bool IPSMacro { get; set; }

        bool QSKSpecial { get; set; }

        string TorqueCurvesEcmConfiguration { get; set; }
    }
}
