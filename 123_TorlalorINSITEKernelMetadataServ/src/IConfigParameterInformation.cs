using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices
{
    /// <summary>What the configuration (PCFG) says of one parameter.</summary>
    public interface IConfigParameterInformation
    {
        int Id { get; }

        string Name { get; }

        ParameterValueType ValueType { get; }

        bool IsComplex { get; }

        ParameterValueType ElementType { get; }

        short ElementCount { get; }

        IEnumerable<int> UserTISs { get; }

        IEnumerable<int> ControllingTISs { get; }

        bool IsAdjustable { get; }

        double EngrMax { get; }

        double EngrMin { get; }

        string EngrUnit { get; }

        string DisplayResolution { get; }

        bool AccessibleById { get; }

        uint RelatedXAxisParameter { get; }

        uint RelatedYAxisParameter { get; }

        Dictionary<string, IConfigParameterInformation> ContiguousFileds { get; }

        int Decimal { get; }

        int Precision { get; }

        /// <summary>The enumeration that replaces the raw value (0 for none).</summary>
        int ReplaceId { get; }

        int UnitFamilyId { get; }

        int UnitId { get; }

        int CurrentUnitId { get; }

        /// <summary>The symbolic text of a raw value; null when it has none.</summary>
        string GetSymbolicValue(int rawEnumValue);
    }
}
