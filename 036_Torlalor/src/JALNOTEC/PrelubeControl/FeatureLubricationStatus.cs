namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// Feature Lubrication statuses
    /// </summary>
    public enum FeatureLubricationStatus
    {
        /// <summary>
        /// Prelube Not Sufficiently Lubricated.
        /// </summary>
        PrelubeNotSufficientlyLubricated = 0,

        /// <summary>
        /// Prelube Sufficiently Lubricated.
        /// </summary>
        PrelubeSufficientlyLubricated = 1,

        /// <summary>
        /// Prelube status not available.
        /// </summary>
        PrelubeNotAvailable = 3,

        /// <summary>
        /// Unknown status
        /// </summary>
        Unknown = 255
    }
}
