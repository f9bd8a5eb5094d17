using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>A parameter of an ECU, with its value as read.</summary>
    [ComVisible(true)]
    public interface IParameter
    {
        int Id { get; }

        string Name { get; }

        string Description { get; }

        int LastSourceAddress { get; }
    }
}
