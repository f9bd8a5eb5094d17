using Torlalor.INSITE.Kernel.INSITEImageReader;

namespace Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45
{
    /// <summary>
    /// The pre-GTIS 4.5 name of an open image; INSITEImage serves both.
    /// </summary>
    public interface IINSITEImagePreGTIS45 : IINSITEImageGTIS45
    {
    }
}
