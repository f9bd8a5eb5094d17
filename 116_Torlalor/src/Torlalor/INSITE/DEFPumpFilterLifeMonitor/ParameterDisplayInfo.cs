/*
 * Immutable value type pairing a parameter's display name with its units text, both fixed when it
 * is constructed.
 */
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.DEFPumpFilterLifeMonitor
{
    public struct ParameterDisplayInfo
    {
        private string displayName;

        private string displayUnits;

        public string DisplayName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return displayName;
            }
        }

        public string DisplayUnits
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return displayUnits;
            }
        }

        /// <summary>
        /// Structs still get the implicit parameterless constructor, which leaves both strings
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            this.displayName = displayName;
            this.displayUnits = displayUnits;
        }
    }
}
