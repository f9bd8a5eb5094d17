using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>One feature definition of the metadata.</summary>
    [ComVisible(true)]
    public interface IFeatureDefinition
    {
    }
}
