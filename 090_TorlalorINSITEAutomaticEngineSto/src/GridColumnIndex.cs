/*
 * Holds zero-based column positions for the feature grids; names that share a value, such as 0 or
 * 1, address the same position in different grids.
 */
namespace Torlalor.INSITE.AutomaticEngineStopInhibitHistory
{
    #region Enum Grid Column Index
    /// <summary>
    /// Column positions used in the feature grids.
    /// </summary>
    public enum GridColumnIndex
    {
        ParameterColumnIndex = 0,
        ShortTermColumnIndex = 1,
        LongTemColumnIndex = 2,
        UnitColumnIndex = 3,
        ReasonColumnIndex = 0,
        DeviceColumnIndex = 0,
        EngineStopNumColumnIndex = 1,
        ValueColumnIndex = 1,
        TimeUnitColumnIndex = 2,
    }
    #endregion
}
