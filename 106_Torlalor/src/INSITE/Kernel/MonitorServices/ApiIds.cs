namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>Keys of the monitored parameter manager.</summary>
    internal enum ApiIds
    {
        /// <summary>The key standard parameters are kept under, whatever ECU they are read from.</summary>
        DefaultPGN = 0
    }

    /// <summary>Values the readers give in place of a value the ECU cannot supply.</summary>
    internal enum parameterKeys : long
    {
        SpnNotSupported = -1,
        SourceAddressNotSupported = -2
    }
}
