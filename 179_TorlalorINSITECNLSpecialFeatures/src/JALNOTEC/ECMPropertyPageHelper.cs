using System.Runtime.InteropServices;

namespace Torlalor.JALNOTEC.CNL.SpecialFeatures
{
    /// <summary>
    /// The JALNOTEC feature helper: the INSITE one.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ECMPropertyPageHelper : Torlalor.INSITE.CNL.SpecialFeatures.ECMPropertyPageHelper
    {
        public ECMPropertyPageHelper()
        {
        }
    }
}
