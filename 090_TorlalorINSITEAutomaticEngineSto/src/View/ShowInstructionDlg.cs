using System.Windows.Forms;

namespace Torlalor.INSITE.AutomaticEngineStopInhibitHistory.View
{
    /// <summary>
    /// The instructions window the page keeps a field for; the page never opens it.
    /// </summary>
    public class ShowInstructionDlg : Form
    {
    }
}
