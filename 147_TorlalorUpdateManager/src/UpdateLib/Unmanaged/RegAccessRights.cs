namespace Torlalor.UpdateManager.UpdateLib.Unmanaged
{
    /// <summary>The registry view a key is opened in (added to the access mask of RegOpenKeyEx).</summary>
    internal enum RegAccessRights
    {
        /// <summary>KEY_WOW64_64KEY: the 64-bit registry view.</summary>
        WOW64_64Key = 0x0100
    }
}
