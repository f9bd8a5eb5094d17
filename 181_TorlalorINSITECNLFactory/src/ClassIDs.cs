namespace Torlalor.INSITE.CNL.Factory
{
    /// <summary>
    /// The common-layer classes the factory creates by id (CNL_Factory.CreateObject).
    /// </summary>
    public enum ClassIDs
    {
        LocalizedStringProvider
    }
}
