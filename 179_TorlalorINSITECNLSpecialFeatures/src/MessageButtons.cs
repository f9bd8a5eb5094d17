namespace Torlalor.INSITE.CNL.SpecialFeatures
{
    /// <summary>
    /// The buttons of a message a feature helper shows.
    /// </summary>
    public enum MessageButtons
    {
        OK,
        YesNo
    }
}
