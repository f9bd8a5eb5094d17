using System;

namespace Torlalor.INSITE.FuelInjectorReset
{
    /// <summary>
    /// The kinds of device a feature can be selected on.
    /// </summary>
    [Flags]
    public enum DeviceType { None = 0, ECM = 1, NAE = 2 }

    public static class DeviceTypeExtensions
    {
        public static bool IsFlagSet(this DeviceType flags, DeviceType flag)
        {
            return (flags & flag) == flag;
        }
    }
}
