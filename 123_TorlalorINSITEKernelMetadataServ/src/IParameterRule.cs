using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MetadataServices
{
    /// <summary>The kinds of access rule a parameter can have.</summary>
    public enum ParameterRuleType
    {
        Simple,
        Complex
    }

    /// <summary>An access rule of a parameter: the access it governs and the parameter it depends on.</summary>
    public interface IParameterRule
    {
        AccessType AccessType { get; }

        int DependencyParameterId { get; }

        ParameterRuleType ParameterRuleType { get; }
    }

    /// <summary>The conditions a simple rule can ask for.</summary>
    public enum Condition
    {
        Adjustable,
        DigitalIO,
        Off,
        Running,
        FactoryPassword,
        RateBased
    }

    /// <summary>Whether a simple rule's condition must hold fully or partly.</summary>
    public enum ConditionType
    {
        Full,
        Partial
    }

    /// <summary>A rule that ties the dependency parameter to one condition and value.</summary>
    public interface ISimpleRule : IParameterRule
    {
        Condition Condition { get; }

        ConditionType ConditionType { get; }

        string Value { get; }

        string TISId { get; }
    }

    /// <summary>A rule given as an expression.</summary>
    public interface IComplexRule : IParameterRule
    {
        string Rule { get; }

        RuleType RuleType { get; }
    }
}
