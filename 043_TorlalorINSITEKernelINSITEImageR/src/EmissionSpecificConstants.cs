namespace Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45
{
    /// <summary>
    /// Pseudo ids of emission settings answered from the image reader settings.
    /// </summary>
    internal static class EmissionSpecificConstants
    {
        public const string SENDDAMERAULEVENSHETINDISTANCEONLYTISID = "-103";
    }
}
