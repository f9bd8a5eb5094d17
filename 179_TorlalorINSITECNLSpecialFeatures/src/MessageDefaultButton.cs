namespace Torlalor.INSITE.CNL.SpecialFeatures
{
    /// <summary>
    /// Which button of a message is the default.
    /// </summary>
    public enum MessageDefaultButton
    {
        First,
        Second
    }
}
