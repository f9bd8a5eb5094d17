using System.Runtime.InteropServices;
using ECMTESTAPILib;

namespace Torlalor.INSITE.CNL.SpecialFeatures
{
    /// <summary>
    /// The window every test page derives from: a feature page whose helper is the test's logic,
    /// and which the host starts and stops through IECMTestPageOperation.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public class ECMTestPage : ECMPropertyPage, IECMTestPageOperation
    {
        public ECMTestPage()
        {
        }

        /// <summary>
        /// The test's logic: the page's helper, when it is a test helper.
        /// </summary>
        public ECMTestHelper TestLogic
        {
            get { return Helper as ECMTestHelper; }
        }

        void IECMTestPageOperation.StartTest()
        {
            StartTest();
        }

        void IECMTestPageOperation.StopTest()
        {
            StopTest();
        }

        protected virtual void StartTest()
        {
        }

        protected virtual void StopTest()
        {
        }
    }
}
