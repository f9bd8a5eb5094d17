namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// Feature types
    /// </summary>
    public enum FeatureType
    {
        /// <summary>
        /// Off
        /// </summary>
        Off = 0,

        /// <summary>
        /// Periodic
        /// </summary>
        Periodic = 1,

        /// <summary>
        /// Pre-start
        /// </summary>
        Prestart = 2,

        /// <summary>
        /// Both
        /// </summary>
        Both = 3,

        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 255,

        /// <summary>
        /// The type the model checks for (CheckFeatureType)
        /// </summary>
        ECMAND = 256
    }
}
