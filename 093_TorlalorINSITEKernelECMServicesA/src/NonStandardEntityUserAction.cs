namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>What the user does with a non-standard parameter.</summary>
    public enum NonStandardEntityUserAction
    {
        Read = 0,
        Create = 1
    }
}
