using System.Drawing;

namespace Torlalor.Insite.AddIns.J1939DatalinkMessages.Resources
{
    /// <summary>
    /// The add-in's resources. The part ships no icon of its own: the system's application icon
    /// stands in for its logo.
    /// </summary>
    internal static class ResourceBag
    {
        internal static Icon logo
        {
            get { return SystemIcons.Application; }
        }
    }
}
