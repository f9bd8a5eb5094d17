namespace DDLWrapper
{
    /// <summary>
    /// One datalink adapter device as its driver lists it: the driver's name (the RP1210 driver
    /// prefix, or the J2534 function library), the device's id, name and description, how many
    /// channels it offers, its port and the protocols it talks (RP1210 only).
    /// </summary>
    public class Device
    {
        public string prefix_;
        public int deviceId_;
        public string name_;
        public string description_;
        public int availableChannels_;
        public string port_;
        public System.Collections.Generic.List<string> protocols_ = new System.Collections.Generic.List<string>();
    }
}
