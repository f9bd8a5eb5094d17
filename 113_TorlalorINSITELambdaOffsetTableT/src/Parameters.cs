using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ADDINFACTORYAPILib;
using ECMSERVICESAPILib;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.SpecialFeatures;

///default namespace
namespace Torlalor.INSITE.LambdaOffsetTableTest
{
    /// Definition of adjustable parameters
    internal class AdjustableParameter
    {
        /// Row ID of in which parameter needs to adjust
        private int _rowId;

        /// Parameter Id
        private string _parameterId;

        ///Original parameter value read from ECM
        private string _originalValue;

        /// Adjusted parameter value
        private string _adjustedValue;

        #region constructor

        /// Initializes a new instance of AdjustableParameter class.
        /// <param name="row"> row id</param>
        /// <param name="parameterId">parameter id</param>
        /// <param name="orgVal">original value on ECM</param>
        public AdjustableParameter(int row, string parameterId, string orgVal)
        {
            // The row id ties this parameter to its row in the table, so it must stay consistent
            // with the row the parameter was read from.
            this.rowId = row;
            this.parameterId = parameterId;
            // The adjusted value is not set here and stays null until a caller assigns it, so code
            // reading adjustedValue must handle null for rows that were never adjusted.
            this.originalValue = orgVal;
        }

        #endregion

        #region setter/getters

        /// Gets or sets parameter row ID
        public int rowId { get; set; }

        /// Gets or sets parameter ID
        public string parameterId { get; set; }

        /// Gets or sets original parameter value
        public string originalValue { get; set; }

        /// Gets or sets adjusted parameter value
        public string adjustedValue { get; set; }

        #endregion
    }

    // Storage object for Lambda Offset Parameter location
    internal class LambdaOffsetParameter
    {
        private string _parameterId;
        private string _parameterName;
        private int _row;
        private int _col;
        private string _originalValue;
        private string _currentValue;
        private string _newValue;

        #region constructor

        /// Initializes a new instance of LambdaOffsetParameter class.
        /// <param name="parameterId">parameter id</param>
        /// <param name="parameterName">parameterName</param>
        /// <param name="row">row </param>
        /// <param name="col"> column</param>
        /// <param name="originalVal"> original Value</param>
        public LambdaOffsetParameter(string parameterId, string parameterName, int row, int col, string originalVal)
        {
            this.parameterId = parameterId;
            this.parameterName = parameterName;
            // The row and column together locate this parameter's cell in the lambda offset table,
            // so both must refer to the same table the parameter was taken from.
            this.row = row;
            this.column = col;
            // Only the original value is set at construction; currentVAlue and NewValue stay null
            // until assigned, so callers must handle null for cells that were not read back or
            // changed.
            this.originalValue = originalVal;
        }

        #endregion

        #region setter/getters

        /// Gets or sets parameter ID
        public string parameterId { get; set; }

        /// Gets or sets parameter name
        public string parameterName { get; set; }

        /// Gets or sets row
        public int row { get; set; }

        /// Gets or sets column
        public int column { get; set; }

        /// Gets or sets original parameter value
        public string originalValue { get; set; }

        /// Gets or sets current parameter value
        public string currentVAlue { get; set; }

        /// Gets or sets new parameter value
        public string NewValue { get; set; }

        #endregion
    }
}
