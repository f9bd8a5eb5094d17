/*
 * Selects which intake screen to show; values run from 0 for Connection to 3 for ManagedESN.
 */
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.CalibrationProvider
{
    [ComVisible(true)]
    [Guid("66A0035A-7F4C-4DF9-8862-477BBBD1967E")]
    public enum IntakeScreenType
    {
        Connection = 0,
        CalSelection,
        CalSearch,
        ManagedESN
    }
}
