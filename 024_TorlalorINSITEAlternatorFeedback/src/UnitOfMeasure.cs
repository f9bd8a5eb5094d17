namespace Torlalor.INSITE.CNL.Localization
{
    /// <summary>
    /// The symbols of the units of measure, by their quantity.
    /// </summary>
    public sealed class UnitOfMeasure
    {
        public const int VOLTAGE = 1;
        public const int AMPERAGE = 2;

        private static readonly UnitOfMeasure instance = new UnitOfMeasure();

        private UnitOfMeasure()
        {
        }

        public static UnitOfMeasure Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The symbol of the quantity's unit; empty for a quantity it does not know.
        /// </summary>
        public string GetUnitSymbol(int quantity)
        {
            switch (quantity)
            {
                case VOLTAGE:
                    return "V";
                case AMPERAGE:
                    return "A";
                default:
                    return string.Empty;
            }
        }
    }
}
