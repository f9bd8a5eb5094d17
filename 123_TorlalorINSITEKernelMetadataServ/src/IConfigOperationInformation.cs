/*
 * Describes one configuration operation: its id, name and audit-trail code, the ids of its input
 * and output parameters, and the ids of the TISs that use or control it.
 */
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.MetadataServices
{
    /// <summary>What the configuration (PCFG) says of one operation.</summary>
    public interface IConfigOperationInformation
    {
        int Id { get; }

        string Name { get; }

        int AuditTrailCode { get; }

        IEnumerable<int> InputParameters { get; }

        IEnumerable<int> OutputParameters { get; }

        IEnumerable<int> UsedByTISs { get; }

        IEnumerable<int> ControlledByTISs { get; }
    }
}
