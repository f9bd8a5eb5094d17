/*
 * Mutable value type holding two log strings, one for distance resets and one for time resets. As
 * a struct it is copied on assignment, so setting a property on a copy leaves the original
 * unchanged.
 */
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.DEFPumpFilterLifeMonitor
{
    /// <summary>
    /// A default instance holds null in both strings.
    /// </summary>
    public struct FeatureLogParameters
    {
        private string distanceResetLog;

        private string timeResetLog;

        public string DistanceResetLog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return distanceResetLog;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                distanceResetLog = value;
            }
        }

        public string TimeResetLog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return timeResetLog;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                timeResetLog = value;
            }
        }
    }
}
