using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>An ECM image file opened for reading.</summary>
    [ComVisible(true)]
    public interface IINSITEImage
    {
    }
}
