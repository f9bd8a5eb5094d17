namespace Torlalor.JALNOTEC.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Kind of connection object, as the JALNOTEC add-ins name it: the kernel's
    /// Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionType, value for value.
    /// </summary>
    public enum ConnectionType
    {
        Physical = 0,
        Simulator = 1,
        Image = 2,
        J1939 = 3,
        RP1210DotNet = 4,
        RP1210DotNetAdaptive = 5,
        RP1210DotNetSinglePortSharing = 6,
        SerialGTEC = 7,
        SerialST = 8,
        SerialXMITCC = 9,
        TCPIP = 10,
        J1939Passthru = 11,
        Unknown = 12
    }
}
