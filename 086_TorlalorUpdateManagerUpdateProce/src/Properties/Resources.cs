using System.Drawing;
using System.IO;

namespace Torlalor.UpdateManager.UpdateProcess.Properties
{
    /// <summary>
    /// The images of the update-process windows. Each is a PNG file under Resources/, embedded as
    /// "Torlalor.UpdateManager.UpdateProcess.Properties.Resources.&lt;file name&gt;".
    /// </summary>
    internal static class Resources
    {
        /// <summary>The cancel button's image.</summary>
        internal static Bitmap Cancel_UM
        {
            get { return GetImage("Cancel_UM.png"); }
        }

        /// <summary>The OK button's image, shown once the process has ended.</summary>
        internal static Bitmap Ok_UM_v3
        {
            get { return GetImage("Ok_UM_v3.png"); }
        }

        /// <summary>The information sign of the automatic-install message.</summary>
        internal static Bitmap MsgInfoIcon
        {
            get { return GetImage("MsgInfoIcon.png"); }
        }

        private static Bitmap GetImage(string fileName)
        {
            // The bitmap is copied so that it does not depend on the resource stream staying open.
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream(typeof(Resources).FullName + "." + fileName))
            {
                if (stream == null)
                {
                    throw new FileNotFoundException("Embedded image not found.", fileName);
                }
                using (Image image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }
        }
    }
}
