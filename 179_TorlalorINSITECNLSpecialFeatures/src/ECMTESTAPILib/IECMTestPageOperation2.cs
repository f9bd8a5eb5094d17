using System.Runtime.InteropServices;

namespace ECMTESTAPILib
{
    /// <summary>
    /// The second test page interface: before it closes a page the host asks whether its test is
    /// still active and whether the page may be left. Each test page implements it itself.
    /// </summary>
    [ComVisible(true)]
    public interface IECMTestPageOperation2
    {
        void CanExitTest(out bool vbCanExit);

        bool IsTestActive();

        void StartTest();

        void StopTest();
    }
}
