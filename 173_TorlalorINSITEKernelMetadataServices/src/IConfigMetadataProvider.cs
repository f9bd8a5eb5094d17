namespace Torlalor.INSITE.Kernel.MetadataServices
{
    /// <summary>
    /// Answers questions on the ECU configuration metadata (features, dependencies).
    /// </summary>
    public interface IConfigMetadataProvider
    {
        ITISInformation GetTISInformation(int TISId);
    }
}
