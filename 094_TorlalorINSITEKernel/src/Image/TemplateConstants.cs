/*
 * Holds string constants whose values equal their own names through nameof, so Feature is
 * "Feature".
 */
namespace Torlalor.INSITE.Kernel.Image
{

    public class TemplateConstants
    {
        public const string Feature = nameof(Feature);
        public const string Parameter = nameof(Parameter);
        public const string SubFeature = nameof(SubFeature);
        public const string EnableId = nameof(EnableId);
    }
}
