namespace Torlalor.INSITE.CompressorBypassValveOverrideTest
{
    //This struct stores the ECM active fault information
    public struct ECMFaultInfo
    {
        public string FaultCode { get; set; }
        public string FaultCounts { get; set; }
        public string FaultActive { get; set; }
    }
}
