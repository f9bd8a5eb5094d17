// Temporary declarations for the communication layer (030) while the image reader part comes in
// side by side; the lead removes this file at merge.
namespace Torlalor.INSITE.Kernel.INSITEImageReader
{
    /// <summary>The INSITE image an image connection reads (declared by the image reader part).</summary>
    internal interface IINSITEImageGTIS45
    {
    }
}
