using System.Runtime.InteropServices;

namespace Torlalor.JALNOTEC.CNL.SpecialFeatures
{
    /// <summary>
    /// The JALNOTEC test helper: the INSITE one, which a test may make with its settings'
    /// registry key.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ECMTestHelper : Torlalor.INSITE.CNL.SpecialFeatures.ECMTestHelper
    {
        public ECMTestHelper()
        {
        }

        protected ECMTestHelper(string regKeyPath)
        {
            RegistryKeyPath = regKeyPath;
        }
    }
}
