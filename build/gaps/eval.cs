// Temporary (EVAL): types and members other helpers own that 073/138 call; the lead replaces them
// with the owners' versions at merge.
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.EvaluatorServices
{
    // DATA: the GTIS4.5 parameter factory (114 names it Torlalor.INSITE.Kernel.EvaluatorServices.IParameterFactory).
    public interface IParameterFactory
    {
        // Shaped after 143's IParameterFactory.UpdateParameter.
        IParameter UpdateParameter(int connectionId, int sourceAddress, int parameterId, object paramValue);

        IParameterValues GenerateParameterValues(Protocol protocol, IList<IParameter> parameters);
    }
}

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    // META
    public enum NonStandardEntityUserAction
    {
        Unknown, Read, Create, ReadParameter, ReadGroup
    }
}

namespace Torlalor.INSITE.Kernel.MetadataServices
{
    // META: shaped after 123's ParameterRule, SimpleRule, ComplexRule and TISInformation.
    public interface IParameterRule
    {
        AccessType AccessType { get; }

        int DependencyParameterId { get; }
    }

    public interface ISimpleRule : IParameterRule
    {
        string Value { get; }
    }

    public interface IComplexRule : IParameterRule
    {
        string Rule { get; }

        RuleType RuleType { get; }
    }

    public interface ITISInformation
    {
        int Id { get; }

        int EnableId { get; }

        int UserSelectableId { get; }
    }
}
