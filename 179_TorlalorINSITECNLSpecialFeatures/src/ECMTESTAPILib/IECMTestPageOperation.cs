using System.Runtime.InteropServices;

namespace ECMTESTAPILib
{
    /// <summary>
    /// The host starts and stops the test of a test page through this interface. ECMTestPage
    /// implements it and hands each call to its StartTest or StopTest override.
    /// </summary>
    [ComVisible(true)]
    public interface IECMTestPageOperation
    {
        void StartTest();

        void StopTest();
    }
}
