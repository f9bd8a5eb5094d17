namespace Torlalor.INSITE.HighSulphurFuelHistory
{
    /// <summary>
    /// Error codes raised by the High Sulphur Fuel History feature.
    /// </summary>
    public enum FeatureError : int
    {
        /// <summary>
        /// The explicit number is the code callers see, so changing it changes every report of this
        /// error.
        /// </summary>
        FailedToReadParameterData = 48000,
    }
}
