namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>How a non-standard parameter is handled: as a standard value or as a file.</summary>
    public enum NonStandardEntityType
    {
        Standard = 0,
        File = 1
    }
}
