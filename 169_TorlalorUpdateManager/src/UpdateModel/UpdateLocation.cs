namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>
    /// Where updates come from. Internet, CD and Other choose the provider; the others describe
    /// the source of an update in the installation history and server logs.
    /// </summary>
    public enum UpdateLocation
    {
        Internet,
        CD,
        Other,
        Local,
        NetworkDrive,
        Remote,
        Stream,
        Download
    }
}
