// Stand-in for the tool-licensing library (Torlalor.ToolLicensing.Tll), which cannot be had. It
// always refuses: no tool is ever found activated, so the licence gate of the push updates stays
// shut for every licensed tool.
namespace Torlalor.ToolLicensing.Tll
{
    /// <summary>
    /// The activation of a licensed tool.
    /// </summary>
    public class ActivationInfo
    {
        /// <summary>True when the activation has been disabled.</summary>
        public bool IsDisabled { get; private set; }

        /// <summary>How far the activation is trusted; 7 is a completed activation.</summary>
        public uint TrustFlag { get; private set; }
    }

    /// <summary>
    /// Looks up tool activations.
    /// </summary>
    public class ToolLicensingLibrary
    {
        /// <summary>
        /// Returns the activation of the product in the given version, or null when it is not
        /// activated. This stand-in knows no activation and always returns null.
        /// </summary>
        public ActivationInfo GetActivationInfo(string productName, string productVersion)
        {
            return null;
        }
    }
}
