using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.INSITEImageReader
{
    /// <summary>A parameter that an image parameter depends on, and the rule that joins them.</summary>
    public interface IImageParameterDependency
    {
        int DependencyParameterId { get; }

        RuleType RuleType { get; }

        AccessType AccessType { get; }

        BlockType BlockType { get; }
    }
}
