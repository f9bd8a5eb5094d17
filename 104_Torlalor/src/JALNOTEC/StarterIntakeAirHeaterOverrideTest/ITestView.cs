namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    /// <summary>
    /// The test page, as the presenter lays it out. What the presenter publishes (status, monitor
    /// values, errors) the page takes from the event facility.
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// The monitor grid's parameters, by column: setting one shows its name and unit.
        /// </summary>
        MonitorGrid MonitoredParameters { get; }

        /// <summary>
        /// The monitor grid's cells, by row and column.
        /// </summary>
        MonitorGrid DataGridView { get; }

        /// <summary>
        /// Gives the monitor grid its rows: the values, then the units.
        /// </summary>
        void AddGridRows(int rowCount);

        /// <summary>
        /// Shows the heater command's choices (off, on).
        /// </summary>
        void AddInputs();

        /// <summary>
        /// Hands the choice of the heater command to the presenter.
        /// </summary>
        void AddOperations();
    }
}
