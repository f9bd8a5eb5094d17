namespace Torlalor.INSITE.Kernel.MetadataServices.XmlSchemas
{
    /// <summary>
    /// A parameter that belongs to one feature only, as the template service keeps it per group
    /// for the feature mapping of a template transfer; nothing reads a member of it yet.
    /// </summary>
    public class FeatureExclusiveParameterinfo
    {
    }
}
