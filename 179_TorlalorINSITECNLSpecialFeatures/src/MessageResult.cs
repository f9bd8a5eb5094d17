namespace Torlalor.INSITE.CNL.SpecialFeatures
{
    /// <summary>
    /// The button the user chose.
    /// </summary>
    public enum MessageResult
    {
        OK,
        Yes,
        No
    }
}
