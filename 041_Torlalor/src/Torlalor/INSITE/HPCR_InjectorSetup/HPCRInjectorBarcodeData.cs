namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    /// <summary>
    /// One injector's barcode (trim code): the ECM parameter that holds it, the bank and position
    /// of the injector, its name, the code the ECM holds and the new code entered or imported for
    /// it (null when none).
    /// </summary>
    public class HPCRInjectorBarcodeData
    {
        public int ParameterId { get; set; }

        /// <summary>
        /// 1 or 2: the grid the injector is shown in.
        /// </summary>
        public int BankNumber { get; set; }

        /// <summary>
        /// The injector's position in its bank, from 1.
        /// </summary>
        public int InjectorNumber { get; set; }

        public string InjectorName { get; set; }

        public string CurrentBarcode { get; set; }

        public string NewBarcode { get; set; }
    }
}
