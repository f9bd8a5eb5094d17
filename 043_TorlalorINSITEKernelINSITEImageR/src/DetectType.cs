namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45
{
    /// <summary>
    /// Detect types told from an image file's name.
    /// </summary>
    public enum DetectType
    {
        DETECT_TYPE_ECU = 1
    }
}
