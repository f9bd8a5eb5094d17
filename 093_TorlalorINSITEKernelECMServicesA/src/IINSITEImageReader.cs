/*
 * Declares image-file operations by file name: opening, closing and reading a detect type.
 */
namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    public interface IINSITEImageReader
    {
        IINSITEImage OpenImage(string imageFilename);

        void CloseImage(string imageFilename);

        int GetDetectType(string imageFilename);
    }   
}
