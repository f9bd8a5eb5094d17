/*
 * Supplies display text for a parameter by delegating to a GTIS4 PGN parameter. That PGN parameter
 * is built on the first request for the current connection and bus address and then cached in
 * _gtisPgn. Display limits come from the GTISMaxLimitIPC and GTISMinLimitIPC values rather than
 * from the definition.
 */
using Torlalor.INSITE.CCL.UnitOfMeasure;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.DataServices.DataDefinitions
{
    // Mix and match UOMGTIS implementations for our inverted classes.
    internal class InvertedParameters : Parameter
    {
        /// <summary>
        /// Static, so every instance shares it.
        /// </summary>
        private static IUOMGTIS4 _uomGTIS4;

        public static IUOMGTIS4 UOMGTIS4
        {
            get
            {
                return _uomGTIS4;
            }
        }

        public override string DisplayValue
        {
            get
            {
                return GetPgnRawValue();
            }
        }

        public override string MaxDisplayValue
        {
            get
            {
                return GTISMaxLimitIPC.MaxValue.ToString();
            }
        }

        public override string MinDisplayValue
        {
            get
            {
                return GTISMinLimitIPC.MinValue.ToString();
            }
        }

        private string GetPgnRawValue()
        {
            // The build runs only while _gtisPgn is null; later calls return the cached
            // parameter's text without rechecking the connection or bus.
            if (_gtisPgn == null)
            {
                // With no current topology link the connection id falls back to 0.
                int connectionId = ConnectionManager.CurrentTopologyLinkReference == null ? 0 : ConnectionManager.CurrentTopologyLinkReference.ConnectionParameters.GetConnectionId();
                PGNDefinition pgn = ECM.PGNDefinitions.GetDefinition(connectionId, _communications.DefaultFunctionCode, CurrentBusConfiguration.CurrentBus.Address, ReferencedPGNId) as GTIS4.PGNDefinition;

                // The as cast gives null both when no definition exists and when it is not a GTIS4
                // PGNDefinition. Either case throws here and leaves _gtisPgn null, so the next
                // call tries again.
                if (pgn == null)
                {
                    throw new ECMServicesException(ECMServicesErrorCodes.InvalidArgument);
                }

                _gtisPgn = (IPGN)pgn.GenerateParameter(connectionId, CurrentBusConfiguration.CurrentBus.Address);

                // To act like other GTIS parameters, indicates that this parameter was originally induced from GTIS
                _gtisPgn.Source = PGN.SourceKind.GTIS4;
                _gtisPgn.Instance = 0;
                _gtisPgn.MemberofReferencedPGN = true;

                // A definition already set by GenerateParameter is kept; the PGN definition fills
                // it only when empty.
                if (_gtisPgn.Definition == null)
                {
                    _gtisPgn.Definition = pgn;
                }
            }

            return _gtisPgn.DisplayValue;
        }
    }
}
