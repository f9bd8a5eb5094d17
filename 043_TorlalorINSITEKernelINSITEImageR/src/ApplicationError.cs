namespace Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45
{
    /// <summary>
    /// Errors the image reader reports in tracked events.
    /// </summary>
    internal enum ApplicationError
    {
        ERROR_XML_INVALID
    }
}
