namespace Torlalor.JALNOTEC.CNL.SpecialFeatures
{
    /// <summary>
    /// The warnings a JALNOTEC feature shows beside its status: a low level, or a change due.
    /// </summary>
    public enum WarningType
    {
        Low,
        OilChange
    }
}
