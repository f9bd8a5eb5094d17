/*
 * Hands value updates to the PGN definition's OnUpdateNonStandardPGN, together with the connection
 * id and current bus address; its display value is always empty.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.DataServices.DataDefinitions
{
    internal class NonStandardParameter : Parameter
    {
        public override void SetValue(object rawValue, ParameterFactory parameterFactory, bool applyDecimalPrecision)
        {
            // An uninitialized parameter raises ParameterIsNotInitialized. The definition must be
            // a PGNDefinition, or the as cast yields null and the call throws
            // NullReferenceException.
            if (IsInitialized())
            {
                var pgnDefinition = definition as PGNDefinition;
                pgnDefinition.OnUpdateNonStandardPGN(this, rawValue, parameterFactory, applyDecimalPrecision, ECMService.GetConnectionId(), CurrentBusConfiguration.CurrentBus.Address);
            }
            else
            {
                throw new ECMServicesException(ECMServicesErrorCodes.ParameterIsNotInitialized);
            }
        }

        public override string DisplayValue
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
