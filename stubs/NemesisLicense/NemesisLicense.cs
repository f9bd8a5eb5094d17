// Stand-in for the NEMESIS licence library, which cannot be had. It always refuses: no file is
// certified and no protocol or function is supported, so every licence gate of the simulator
// stays shut.

/// <summary>
/// The NEMESIS licence of this machine.
/// </summary>
public sealed class NemesisLicense
{
    private static readonly NemesisLicense instance = new NemesisLicense();

    private NemesisLicense()
    {
    }

    public static NemesisLicense Instance
    {
        get { return instance; }
    }

    /// <summary>True when the licence certifies the file; never, here.</summary>
    public bool isCertified(string filePath)
    {
        return false;
    }

    public bool SupportedClip
    {
        get { return false; }
    }

    public bool SupportedUds
    {
        get { return false; }
    }

    public bool SupportedJ1939
    {
        get { return false; }
    }

    public bool SupportedJ1939CPP
    {
        get { return false; }
    }

    public bool SupportedMON
    {
        get { return false; }
    }

    public bool SupportedInteractive
    {
        get { return false; }
    }
}
