using ADDINFACTORYAPILib.Interfaces;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    /// <summary>
    /// Makes the error display of an ECM feature.
    /// </summary>
    public static class ECMErrorDisplayFactory
    {
        /// <summary>
        /// The common layer's error display, for a feature with the given string table and owner
        /// window (null: none); the error display shows the texts it is given.
        /// </summary>
        public static IErrorDisplay CreateECMErrorDisplay(IDataService strings, object owner)
        {
            return new ErrorDisplay();
        }
    }
}
