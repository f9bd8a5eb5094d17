namespace Torlalor.JALNOTEC.HPCRFuelPumpPerformanceTest.Helper
{
    /// <summary>
    /// One entry of the test's log as the CSV file holds it: the parameter, its display value and
    /// its unit.
    /// </summary>
    public struct CSVFileParametersInfo
    {
        public int ParameterId { get; set; }

        public string ParameterValue { get; set; }

        public string ParameterUnit { get; set; }
    }
}
