/*
 * COM-visible collection of IECMInformation entries, which grows through Add and is read by index
 * through Get.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.CalibrationProvider;

[ComVisible(true)]
[Guid("97407C0D-A0FB-4F09-AB4F-CC6818BCA8FE")]
public interface IECMsInformation
{
    int Count { get; }

    void Add(IECMInformation ecmInformation);

    IECMInformation Get(int index);
}
