using System.Diagnostics;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.DEFDoserPumpOverrideTest
{
    /// <summary>
    /// Checks of the test's own assumptions.
    /// </summary>
    internal static class TestUtility
    {
        /// <summary>
        /// A condition that does not hold is written to the log, with the method that checked it;
        /// the caller goes on.
        /// </summary>
        public static void Investigate(bool condition)
        {
            if (!condition)
            {
                Logger.Log(MessageType.Error, "DEFDoserPumpOverrideTest: a check failed in " + new StackFrame(1).GetMethod().Name);
            }
        }
    }
}
