using System.Windows.Forms;

namespace Torlalor.JALNOTEC.AFTDieselOxidationCatalystEfficiency
{
    /// <summary>
    /// The history log grid of the page: a grid view that also takes a row as one item of text.
    /// </summary>
    public class AFTDOCDEfficiencyDataGridView : DataGridView
    {
        /// <summary>
        /// Adds a row that shows the text in its first cell.
        /// </summary>
        public void AddItem(string item)
        {
            Rows.Add(item);
        }
    }
}
