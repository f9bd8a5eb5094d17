namespace Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45
{
    /// <summary>
    /// Kind of module an image was taken from (the image's ecutype).
    /// </summary>
    internal enum ECUFamily
    {
        engine,
        aftertreatment
    }

    /// <summary>
    /// Source addresses of the modules (J1939).
    /// </summary>
    internal enum DeviceAddress
    {
        ecm = 0,
        aftertreatment = 61
    }

    /// <summary>
    /// Kinds of image block, named by a block's DetectType.
    /// </summary>
    internal enum ImageBlockType
    {
        regional
    }
}
