using Torlalor.INSITE.CNL.Common.Enums;

namespace Torlalor.INSITE.AdefSystemLeakTest
{
    /// <summary>
    /// The state of the test as the ECM reports it: its status.
    /// </summary>
    public class AdefTestState
    {
        public TestStatusValue TestStatus { get; set; }
    }
}
