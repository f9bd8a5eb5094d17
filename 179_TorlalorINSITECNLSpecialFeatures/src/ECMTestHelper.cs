using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.SpecialFeatures
{
    /// <summary>
    /// The logic half of a test page: a feature helper that its ECMTestPage knows as TestLogic.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ECMTestHelper : ECMPropertyPageHelper
    {
        public ECMTestHelper()
        {
        }
    }
}
