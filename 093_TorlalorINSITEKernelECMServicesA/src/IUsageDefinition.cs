/*
 * Read-only, COM-visible metadata entry for one usage: its id, detect type and name, with its
 * parameters held as one parameter group.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>One usage definition of the metadata.</summary>
    [ComVisible(true)]
    public interface IUsageDefinition
    {
        int Id { get; }

        int DetectType { get; }

        string Name { get; }

        IParameterGroup Parameters { get; }
    }
}
