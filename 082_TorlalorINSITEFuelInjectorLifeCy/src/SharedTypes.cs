namespace Torlalor.INSITE.Shared.Types
{
    /// <summary>
    /// Where a feature's window is placed on the screen.
    /// </summary>
    public enum FormPosition
    {
        TopLeft,
        Center
    }

    /// <summary>
    /// The unit of a quantity read from the ECM, and whether the ECM gave its value.
    /// </summary>
    public class QuantityState
    {
        public QuantityState(string unit, bool supported)
        {
            Unit = unit;
            Supported = supported;
        }

        /// <summary>The unit's short name; empty for a quantity with no unit.</summary>
        public string Unit { get; private set; }

        public bool Supported { get; private set; }
    }
}

namespace Torlalor.INSITE.CNL.SpecialFeatures.Views
{
    /// <summary>
    /// How the ECM view shows a feature.
    /// </summary>
    public enum eFeatureViewType
    {
        Normal
    }
}
