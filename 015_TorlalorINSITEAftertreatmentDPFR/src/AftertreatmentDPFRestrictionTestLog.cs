using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{
    /// <summary>
    /// The test's entries in the message log, each under the test's name.
    /// </summary>
    internal class AftertreatmentDPFRestrictionTestLog
    {
        public void Log(string message, MessageType type)
        {
            Logger.Log(type, "AftertreatmentDPFRestrictionTest: " + message);
        }
    }
}
