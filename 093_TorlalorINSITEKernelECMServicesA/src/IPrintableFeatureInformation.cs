using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>One feature of a template printout.</summary>
    [ComVisible(true)]
    public interface IPrintableFeatureInformation
    {
        /// <summary>The feature id.</summary>
        int Id { get; }
    }
}
