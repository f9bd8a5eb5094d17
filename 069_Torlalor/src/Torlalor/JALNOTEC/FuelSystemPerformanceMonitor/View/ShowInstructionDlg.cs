using System.Windows.Forms;

namespace Torlalor.JALNOTEC.FuelSystemPerformanceMonitor.View
{
    /// <summary>
    /// The instructions window the page closes when it unloads (the page opens none).
    /// </summary>
    public sealed class ShowInstructionDlg : Form
    {
    }
}
