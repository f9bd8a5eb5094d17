/*
 * Nine read-only properties, each returning a fixed string: a number sign followed by the
 * property's own name.
 */
namespace Torlalor.UpdateManager.Resources
{
    /// <summary>
    /// The column headers of the installation history file.
    /// Hidden strings: each member gives a placeholder made from its name.
    /// </summary>
    public static class LOC_InstallationHistoryColumnHeaders
    {
        /// <summary>
        /// Each getter returns a constant without any lookup, so repeated reads give equal strings
        /// and no read can fail.
        /// </summary>
        public static string Hech282OpFnnmBLgpH5
        {
            get { return "#Hech282OpFnnmBLgpH5"; }
        }

        public static string HlBPeUOlmxsK8uTZuY
        {
            get { return "#HlBPeUOlmxsK8uTZuY"; }
        }

        public static string GLHJ4L5FaDEQhpToOT
        {
            get { return "#GLHJ4L5FaDEQhpToOT"; }
        }

        public static string OyECxMbEGmGIms9G4Z
        {
            get { return "#OyECxMbEGmGIms9G4Z"; }
        }

        public static string DOVeeYuX3Qgo6tqk4A
        {
            get { return "#DOVeeYuX3Qgo6tqk4A"; }
        }

        public static string dS0OvhEHwjxHF3cjDJ
        {
            get { return "#dS0OvhEHwjxHF3cjDJ"; }
        }

        public static string YUb1YCT48DPT93pYGk
        {
            get { return "#YUb1YCT48DPT93pYGk"; }
        }

        /// <summary>
        /// Nothing in this class sets an order of columns; the members differ only in their names
        /// and texts.
        /// </summary>
        public static string gMSINAEwMls8TnorTE
        {
            get { return "#gMSINAEwMls8TnorTE"; }
        }

        public static string r2zVGOlNM9VcmbD856
        {
            get { return "#r2zVGOlNM9VcmbD856"; }
        }
    }
}
