using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Information on one fault code.</summary>
    [ComVisible(true)]
    public interface IFaultInformation
    {
        int FaultCode { get; }

        int ECUType { get; }

        int ResourceId { get; }

        int FailureModeIndicator { get; }

        int FailureModeIndicator2 { get; }

        string Lamp { get; }

        int ParameterIdentifier { get; }

        int SourceIdentifier { get; }

        int SuspectParameterName { get; }

        string Description { get; }

        /// <summary>The description of a resource id in the data pack fault table.</summary>
        string GetDescription(int ResourceId);
    }
}
