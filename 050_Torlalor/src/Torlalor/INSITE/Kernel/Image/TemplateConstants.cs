/*
 * Defines four string constants, each equal to its own name, so a constant and its literal are
 * interchangeable.
 */
namespace Torlalor.INSITE.Kernel.Image
{
    public class TemplateConstants
    {
        public const string Feature    = "Feature";
        public const string Parameter  = "Parameter";
        public const string SubFeature = "SubFeature";
        public const string EnableId   = "EnableId";
    }
}
