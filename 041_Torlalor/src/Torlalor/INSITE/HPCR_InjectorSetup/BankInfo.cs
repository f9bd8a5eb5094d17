/*
 * Pairs a bank name with the list of injector barcode records for that bank.
 */
using System.Collections.Generic;
using Torlalor.INSITE.HPCR_InjectorSetup;

namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    public struct BankInfo
    {
        public string BankName;
        public List<HPCRInjectorBarcodeData> injectorBarCodeData_of_Bank;
    }

}
