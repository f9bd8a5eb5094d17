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

        string DisplayValue { get; }

        object RawValue { get; }

        ECMServicesErrorCodes LastReadStatus { get; }

        ECMServicesErrorCodes LastWriteStatus { get; }

        string MaxDisplayValue { get; }

        string MinDisplayValue { get; }

        string MaxRawValueForLimit { get; }

        string MinRawValueForLimit { get; }

        int MaxLimitParameterID { get; }

        int MinLimitParameterID { get; }

        int UnitId { get; }

        int UnitsFamilyId { get; }
    }
}
