/*
 * Exposes to COM a single lookup that returns a temporary PCFG file path.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    [ComVisible(true)]
    [Guid("16194DE1-9A47-40B4-A99C-84FBC4C1C31E")]
    public interface IMetadataPathsProvider
    {
        String GetTemporaryPCFGFilePath();
    }
}
