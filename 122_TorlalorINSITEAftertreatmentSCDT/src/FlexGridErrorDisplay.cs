using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.AftertreatmentSCDTest
{
    /// <summary>
    /// Shows the test's errors as the rows of a grid on the page, under its header row.
    /// </summary>
    public class FlexGridErrorDisplay : IErrorDisplay
    {
        private readonly C1FlexGrid grid;

        public FlexGridErrorDisplay(C1FlexGrid grid)
        {
            this.grid = grid;
            grid.Cols.Count = 1;
            grid.Cols.Fixed = 0;
            grid.Rows.Count = 1;
            grid.Rows.Fixed = 1;
            grid.ExtendLastCol = true;
            grid[0, 0] = Resources.ResourceManager.GetString(Resources.IDS_ERRORS);
        }

        /// <summary>
        /// Adds a row for an error of the test.
        /// </summary>
        public void AddError(AftertreatmentSCDTestString errorEntry)
        {
            grid.Rows.Add();
            grid[grid.Rows.Count - 1, 0] = errorEntry.Text;
        }

        public void Show(string message, string title)
        {
            AddError(new AftertreatmentSCDTestString(title, message));
        }

        public void ShowError(object error)
        {
            AddError(new AftertreatmentSCDTestString(null, System.Convert.ToString(error)));
        }

        /// <summary>
        /// Removes the errors' rows.
        /// </summary>
        public void Clear()
        {
            grid.Rows.Count = grid.Rows.Fixed;
        }
    }

    /// <summary>
    /// The page clears its error display's table.
    /// </summary>
    internal static class ErrorDisplayTable
    {
        public static void ClearTable(this IErrorDisplay errorDisplay)
        {
            errorDisplay.Clear();
        }
    }
}
