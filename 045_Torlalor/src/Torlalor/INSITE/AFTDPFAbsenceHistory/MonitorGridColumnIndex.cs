/*
 * Zero-based column positions of a monitor grid: parameter at 0, value at 1, unit at 2.
 */
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.Errors;
using System.Runtime.ExceptionServices;

namespace Torlalor.INSITE.AFTDPFAbsenceHistory
{
    public enum MonitorGridColumnIndex
    {
        ParameterColumnIndex = 0,
        ValueColumnIndex = 1,
        UnitColumnIndex = 2
    }
}
