/*
 * Read-only, COM-visible metadata entry for one feature: its id, detect type and name, and three
 * lists of integer ids under Parameters, Enables and UserSelectables.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>One feature definition of the metadata.</summary>
    [ComVisible(true)]
    public interface IFeatureDefinition
    {
        int Id { get; }

        int DetectType { get; }

        string Name { get; }

        IList<int> Parameters { get; }

        IList<int> Enables { get; }

        IList<int> UserSelectables { get; }
    }
}
