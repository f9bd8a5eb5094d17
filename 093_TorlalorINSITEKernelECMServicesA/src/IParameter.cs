using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>A parameter of an ECU, with its value as read.</summary>
    [ComVisible(true)]
    public interface IParameter
    {
        int Id { get; }

        string Name { get; }

        /// <summary>The value as the user sees it: converted to the current unit, or the enumeration's text.</summary>
        string DisplayValue { get; }

        /// <summary>The value as the ECU gave it; null when the read failed.</summary>
        object RawValue { get; }

        T RawValueAs<T>();

        /// <summary>The unit the display value is in.</summary>
        int UnitId { get; }

        /// <summary>NoError, or why the last read gave no value.</summary>
        ECMServicesErrorCodes LastReadStatus { get; }

        ECMServicesErrorCodes LastWriteStatus { get; }

        string MaxDisplayValue { get; }

        string MinDisplayValue { get; }

        string MaxRawValueForLimit { get; }

        string MinRawValueForLimit { get; }

        int MaxLimitParameterID { get; }

        int MinLimitParameterID { get; }

        int UnitsFamilyId { get; }

        Torlalor.INSITE.Kernel.ECMServicesCommonTypes.IParameterValue ParameterValue { get; }

        string Description { get; }

        int LastSourceAddress { get; }
    }
}
