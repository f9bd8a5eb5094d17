/*
 * Plain holder for five engine and test-status values, all kept as strings with no validation or
 * conversion.
 */
namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
    public class TestExternalFileData
    {
        public string ECMCode { get; set; }
        public string EngineRunTime { get; set; }
        public string SystemSerialNumber { get; set; }
        public string EngineDistance { get; set; }
        public string Teststatus { get; set; }
    }
}
