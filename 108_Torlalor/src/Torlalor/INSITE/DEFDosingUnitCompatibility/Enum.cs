namespace Torlalor.INSITE.DEFDosingUnitCompatibility
{
    /// <summary>
    /// Nonzero values are feature error codes; 48000 is 0xBB80.
    /// </summary>
    public enum FeatureError
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Failed to read parameter data.
        /// </summary>
        FailedToReadParameterData = 48000,     //0xBB80
     }

    /// <summary>
    /// Row 0 holds the grid header, so data rows start at 1.
    /// </summary>
    public enum GridRowIndex
    {
        AppIdentificationRow = 1,
        CertificationLevelRow = 2,
        DatasetRevisionRow = 3,
        SoftwareVersionRow = 4,
        SupplyVoltageRow = 5,
        VarientRow = 6,

        /// <summary>
        /// Rows 7 to 9 follow the dosing unit rows in the same numbering.
        /// </summary>
        HWPartNumberRow = 7,  // Hardware PartNumber
        SWPartNumberRow = 8,  // Software PartNumber
        HWSerialNumberRow = 9,  // Hardware Serial Number
    }

    public enum GridColumnIndex
    {
        NameColIndex = 0,  // "Name" column index --> Param or Field name
        ValueColIndex = 1,  // "Value" column index --> Param Value
        /// <summary>
        /// Log columns reuse indexes 0 and 1, so they share values with the name and value columns.
        /// </summary>
        LogCol_1Index = 0,  // "LogCol_1" column index --> Param
        LogCol_2Index = 1  // "LogCol_2" column index --> Field name
    }
}
