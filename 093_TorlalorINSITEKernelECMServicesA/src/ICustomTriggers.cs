using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>The custom triggers set up for a monitored parameter.</summary>
    [ComVisible(true)]
    public interface ICustomTriggers : IEnumerable<ICustomTrigger>
    {
        int Count { get; }

        ICustomTrigger this[int index] { get; }
    }
}
