namespace Torlalor.INSITE.Kernel.MetadataServices
{
    /// <summary>
    /// Answers questions on the parameter metadata.
    /// </summary>
    public interface IParameterMetadataProvider
    {
    }
}
