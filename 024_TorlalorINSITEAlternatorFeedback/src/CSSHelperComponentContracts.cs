using System.IO;
using System.Linq;

namespace Torlalor.INSITE.CNL.CSSHelperComponent.Forms
{
    /// <summary>
    /// An AAP the CSS helper component detected, with the file that lists its parameters.
    /// </summary>
    public interface IAapInfo
    {
        string Name { get; }

        string FileName { get; }
    }

    /// <summary>
    /// What the CSS helper component tells its features.
    /// </summary>
    public interface ICSSHelperComponentContracts
    {
        IAapInfo[] GetDetectedAAPs();
    }

    /// <summary>
    /// The CSS helper component: an AAP is detected by its file (*.aap) in the folder of the
    /// library, where the build copies the files the features ship.
    /// </summary>
    public class CSSHelperComponentContracts : ICSSHelperComponentContracts
    {
        public IAapInfo[] GetDetectedAAPs()
        {
            string folder = Path.GetDirectoryName(typeof(CSSHelperComponentContracts).Assembly.Location);
            return Directory.GetFiles(folder, "*.aap").OrderBy(file => file).Select(file => (IAapInfo)new AapInfo(file)).ToArray();
        }

        private sealed class AapInfo : IAapInfo
        {
            public AapInfo(string fileName)
            {
                FileName = fileName;
                Name = Path.GetFileNameWithoutExtension(fileName);
            }

            public string Name { get; private set; }

            public string FileName { get; private set; }
        }
    }
}
