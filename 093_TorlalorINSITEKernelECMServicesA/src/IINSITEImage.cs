using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>An ECM image file opened for reading.</summary>
    [ComVisible(true)]
    public interface IINSITEImage
    {
        /// <summary>Marks the image closed.</summary>
        void Close();

        /// <summary>Detect type of the ECM program the image was taken from.</summary>
        int DetectType { get; }
    }
}
