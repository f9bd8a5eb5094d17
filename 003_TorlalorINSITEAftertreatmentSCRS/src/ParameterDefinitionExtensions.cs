using ECMServicesAdapter.MetadataServicesAdapter;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.DataServices;

namespace Torlalor.INSITE.AftertreatmentSCRSystemTest
{
    /// <summary>
    /// The display value of a legacy parameter definition, which the legacy interface of this
    /// build does not carry.
    /// </summary>
    internal static class ParameterDefinitionExtensions
    {
        /// <summary>
        /// The raw value as the kernel shows it (enumeration text, or the value in the current
        /// unit with the definition's decimals). The kernel holds its texts in one language, so
        /// language picks none.
        /// </summary>
        public static string get_DisplayValue(this IParameterDefinitionOld parameterDef, string rawValue, int detectType, string language)
        {
            return ValueConverter.GetRealTimeDisplayValue(((ParameterDefinitionAdapter)parameterDef).Adaptee, rawValue, 0, 0, detectType);
        }
    }
}
