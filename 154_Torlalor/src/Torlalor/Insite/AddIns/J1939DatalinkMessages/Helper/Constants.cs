/*
 * Enumerations for the datalink messages add-in: sort direction and sort key, numeric string
 * identifiers, and module states.
 */
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.Insite.AddIns.J1939DatalinkMessages.Helper
{
    public enum SortOrder
    {
        Ascending,
        Descending
    }
    public enum SortBy
    {
        /// <summary>
        /// SourceAddress is the only sort key defined.
        /// </summary>
        SourceAddress,
    }
    /// <summary>
    /// Enumerator to determine which string should be returned
    /// </summary>
    public enum StringIdProvider
    {
        /// <summary>
        /// None is zero, the default value of any unset StringIdProvider field; the other members
        /// carry explicit numeric ids.
        /// </summary>
        None = 0,
        ViewBarName = 101,
        ViewBarTooltip = 102,
        ActiveWOError = 104,
        InternalError = 105,

    }
    public enum ModuleState
    {
        Good,
        RomBoot,
        FootPrint,
        Seed
    }

}
