/*
 * Holds one parameter's identifier, row number and original value, all but the row kept as
 * strings.
 */
namespace Torlalor.INSITE.TorqueOverBoostOffsetTableTest.Model
{
    internal class AdjustableParameter
    {
        public int rowId { get; set; }

        public string parameterId { get; set; }

        public string originalValue { get; set; }

        /// <summary>
        /// The constructor leaves this null, so it stays null until something assigns it.
        /// </summary>
        public string adjustedValue { get; set; }

        public AdjustableParameter(int row, string parameterId, string orgVal)
        {
            rowId = row;
            this.parameterId = parameterId;
            originalValue = orgVal;
        }
    }
}
