/*
 * Exposes a COM-visible, index-addressed collection of ECM entries with a count and members to
 * add, update and get by index.
 */
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.CalibrationProvider
{
    [ComVisible(true)]
    [Guid("97407C0D-A0FB-4F09-AB4F-CC6818BCA8FE")]
    public interface IECMsInformation
    {
        int Count { get; }

        void Add(IECMInformation ecmInformation);
        void Update(IECMInformation ecmInformation);
        IECMInformation Get(int index);
    }
}
