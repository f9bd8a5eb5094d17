#region Using Directives

#endregion Using Directives

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// The column indices must match the column order of the grid: name 0, value 1, units 2.
    /// </summary>
    internal static class TestConstants
    {
        #region Constants

        /// <summary>
        /// To update the Monitor Update
        /// </summary>
        public const int MonitorUpdateRate = 0;

        /// <summary>
        /// success Return to the UI
        /// </summary>
        public const int OperationSuccess = 0;

        /// <summary>
        /// Specifies invalid arguments.
        /// </summary>
        public const int InvalidArg = 1;

        /// <summary>
        /// Specifies Invalid Application State
        /// </summary>
        public const int InvalidApplicationState = 0xFFFD;

        /// <summary>
        /// Specifies the operation Id
        /// </summary>
        public const int OperationID = 276;

        /// <summary>
        /// The Name column index in Flex grid.
        /// </summary>
        public const int NameColumnIndex = 0;

        /// <summary>
        /// The Value column index in Flex grid.
        /// </summary>
        public const int ValueColumnIndex = 1;

        /// <summary>
        /// The Units column index in Flex grid.
        /// </summary>
        public const int UnitsColumnIndex = 2;

        /// <summary>
        /// The Minimum value of the property slider.
        /// </summary>
        public const int MinLimit = 0;

        /// <summary>
        /// The  Maximum value of the property slider.
        /// </summary>
        public const int MaxLimit = 100;

        /// <summary>
        /// Presumably milliseconds, as the Windows Forms tooltip display times are; 4000 would then
        /// be 4 seconds.
        /// </summary>
        public const int TootTipDisplayTime = 4000;



        /// <summary>
        /// Fixed pixel offsets; if the page layout changes they must change with it.
        /// </summary>
        public const int xAxixAdjust = 133;
        public const int yAxixAdjust1 = 71;
        public const int yAxixAdjust2 = 113;
        public const int yAxixAdjust3 = 152;
        public const int yAxixAdjust4 = 195;
        #endregion Constants
    }
}
