namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45
{
    /// <summary>
    /// Gives the product information of the systems (engine, aftertreatment, ...) that a
    /// connection finds; implemented by the metadata services.
    /// </summary>
    public interface ISystemInformationProvider
    {
    }
}
