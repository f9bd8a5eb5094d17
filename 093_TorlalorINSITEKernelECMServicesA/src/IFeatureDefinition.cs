using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>One feature definition of the metadata.</summary>
    [ComVisible(true)]
    public interface IFeatureDefinition
    {
        /// <summary>The feature's name.</summary>
        string Name { get; }

        /// <summary>The ids of the feature's parameters.</summary>
        IList<int> Parameters { get; }

        int Id { get; }

        int DetectType { get; }
    }
}
