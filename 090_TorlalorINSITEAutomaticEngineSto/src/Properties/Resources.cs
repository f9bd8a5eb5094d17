using System.Drawing;

namespace Torlalor.INSITE.AutomaticEngineStopInhibitHistory.Properties
{
    /// <summary>
    /// The page's pictures: its information icon is the system's.
    /// </summary>
    internal static class Resources
    {
        internal static Icon INFORMATION_ICON
        {
            get { return SystemIcons.Information; }
        }
    }
}
