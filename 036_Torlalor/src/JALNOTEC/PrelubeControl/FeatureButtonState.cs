namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// Feature button state
    /// </summary>
    public enum FeatureButtonState
    {
        /// <summary>
        /// Stop button to stop feature
        /// </summary>
        Stop = 0,

        /// <summary>
        /// Start button to start feature
        /// </summary>
        Start = 1,

        /// <summary>
        /// The status shows as normal
        /// </summary>
        Normal = 2,

        /// <summary>
        /// The status shows as a warning
        /// </summary>
        Warning = 3
    }
}
