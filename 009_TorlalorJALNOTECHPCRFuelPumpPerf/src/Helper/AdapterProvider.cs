/*
 * Holds one settable dictionary mapping string keys to string values, exposed as Adapter.
 */
using System.Collections.Generic;

namespace Torlalor.JALNOTEC.HPCRFuelPumpPerformanceTest.Helper
{
    internal class AdapterProvider
    {
        public Dictionary<string, string> Adapter
        {
            get;
            set;
        }
    }
}
