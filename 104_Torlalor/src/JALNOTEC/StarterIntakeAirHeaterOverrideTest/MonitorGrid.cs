using System.Collections.Generic;
using System.Windows.Forms;

namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    /// <summary>
    /// The page's monitor grid: a column a monitor parameter (its name in the header), the values
    /// in the first row and the units in the second; column 0 names the rows.
    /// </summary>
    public class MonitorGrid
    {
        /// <summary>
        /// The monitor parameters and their columns.
        /// </summary>
        internal static readonly Dictionary<string, int> Columns = new Dictionary<string, int>
        {
            { TestTokens.MonitorSmartStarterControlTestTimer, TestConstants.MonitorSmartStarterControlTestTimer },
            { TestTokens.MonitorIntakeAirHeaterRelayState, TestConstants.MonitorIntakeAirHeaterRelayState }
        };

        private const int UnitsRow = TestConstants.MonitorGridRowIndex + 1;

        private readonly DataGridView grid;

        public MonitorGrid(DataGridView grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// A parameter's column: its name and unit.
        /// </summary>
        public ParameterDisplayInfo this[int column]
        {
            set
            {
                grid.Columns[column].HeaderText = value.DisplayName;
                grid[column, UnitsRow].Value = value.DisplayUnits;
            }
        }

        public string this[int row, int column]
        {
            get { return System.Convert.ToString(grid[column, row].Value); }
            set { grid[column, row].Value = value; }
        }
    }
}
