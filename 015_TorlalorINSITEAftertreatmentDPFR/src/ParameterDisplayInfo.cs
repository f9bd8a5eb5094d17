/*
 * Pairs a display name with its unit text so a parameter can be shown to the user. Because it is a
 * struct with getters only, it is copied by value, and its text cannot change after construction.
 */
namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{

    /// <summary>
    /// A default instance, such as an unset array slot, has both properties null, so callers must
    /// handle null text.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        private string displayName;

        private string displayUnits;

        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
        }

        public string DisplayUnits
        {
            get
            {
                return this.displayUnits;
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            this.displayName = displayName;
            this.displayUnits = displayUnits;
        }
    }
}
