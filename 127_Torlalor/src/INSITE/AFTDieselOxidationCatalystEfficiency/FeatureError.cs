namespace Torlalor.INSITE.AFTDieselOxidationCatalystEfficiency
{
    /// <summary>
    /// Codes other than None are numbered from 48000, one per failure kind; None stays 0 for the
    /// no-error case.
    /// </summary>
    public enum FeatureError
    {
        #region Enumeration Values

        //No errors
        None = 0,

        //Adaptation data errors
        FailedToReadParameterData = 48000,

        //Status errors
        FailedToReadFeatureStatusEnum = 48001

        #endregion
    }
}
