using System.Runtime.InteropServices;

namespace Torlalor.JALNOTEC.CNL.SpecialFeatures
{
    /// <summary>
    /// The JALNOTEC test page: the INSITE one.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public class ECMTestPage : Torlalor.INSITE.CNL.SpecialFeatures.ECMTestPage
    {
        public ECMTestPage()
        {
        }
    }
}
