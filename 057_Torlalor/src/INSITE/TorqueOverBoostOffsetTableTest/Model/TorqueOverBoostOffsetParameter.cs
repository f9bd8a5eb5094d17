/*
 * Records one table cell's parameter: its identifier, name, row and column position, and its
 * values as strings.
 */
namespace Torlalor.INSITE.TorqueOverBoostOffsetTableTest.Model
{
    internal class TorqueOverBoostOffsetParameter
    {
        public string parameterId { get; set; }

        public string parameterName { get; set; }

        public int row { get; set; }

        public int column { get; set; }

        public string originalValue { get; set; }

        /// <summary>
        /// The constructor sets neither currentVAlue nor NewValue, so both stay null until they are
        /// assigned, and readers must allow for that.
        /// </summary>
        public string currentVAlue { get; set; }

        public string NewValue { get; set; }

        public TorqueOverBoostOffsetParameter(string parameterId, string parameterName, int row, int col, string originalVal)
        {
            this.parameterId = parameterId;
            this.parameterName = parameterName;
            this.row = row;
            column = col;
            originalValue = originalVal;
        }
    }
}
