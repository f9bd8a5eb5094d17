/*
 * A value type with string properties for distance, fuel and time, alongside matching private
 * fields.
 */
using System.Diagnostics.CodeAnalysis;

namespace Torlalor.INSITE.VehicleRange
{
    public struct FeatureMonitorParam
    {
        private string mDistance;
        private string mFuel;
        private string mTime;
        public string Distance
        {
            get { return default; }
            set { }
        }
        public string Fuel
        {
            get { return default; }
            set { }
        }
        public string Time
        {
            get { return default; }
            set { }
        }
    }
}
