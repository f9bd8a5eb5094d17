namespace Torlalor.INSITE.CNL.FaultDataProvider
{
    /// <summary>
    /// One row of the predictive service dialog: a component expected to fail, in how many days,
    /// and what to do about it.
    /// </summary>
    public class PrognosticsPopupData
    {
        public string DSID { get; set; }

        public string ComponentName { get; set; }

        public string DaysToFailure { get; set; }

        public string RecommendedAction { get; set; }
    }
}
