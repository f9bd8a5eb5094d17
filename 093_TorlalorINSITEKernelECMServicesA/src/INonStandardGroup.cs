using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// A group of non-standard parameters: a tree of nodes, read from its start node down.
    /// </summary>
    [ComVisible(true)]
    public interface INonStandardGroup : IParameterGroup
    {
        /// <summary>The group's nodes and parameters.</summary>
        IEnumerable<IParameter> Parameters { get; }
    }
}
