namespace Torlalor.INSITE.Kernel.MetadataServices
{
    /// <summary>
    /// Answers questions on the parameter metadata.
    /// </summary>
    public interface IParameterMetadataProvider
    {
        Torlalor.INSITE.Kernel.ECMServicesAPI.IParameterDefinition GetParameterDefinition(int ecuType, int parameterId);
    }
}
