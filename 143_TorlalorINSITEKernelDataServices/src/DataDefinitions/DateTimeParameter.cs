using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// Class for handling Date time parameters
    /// </summary>
    /// <remarks>
    /// External usage must be restricted with the Exported Model Types
    /// - Exported Model Types: Types that are generally visible from other projects.
    /// </remarks>
    internal class DateTimeParameter : Parameter
    {
        public DateTimeParameter(int id, int connectionId, int sourceAddress) : base(id, connectionId, sourceAddress)
        {
        }

        /// <summary>
        /// Display text
        /// </summary>
        public override string DisplayValue
        {
            get
            {
                // Before any read the display text is empty instead of throwing.
                if (this._rawValue == null)
                {
                    return string.Empty;
                }

                var valueType = this._rawValue as ParameterValue;

                // A wrapped value is shown through ParameterValue.ToString; any other raw
                // value uses its own ToString.
                return valueType == null ? this._rawValue.ToString() : valueType.ToString();
            }
        }

        private GTISLevel _GTISLevel;
    }
}
