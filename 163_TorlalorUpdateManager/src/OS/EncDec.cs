namespace Torlalor.UpdateManager.OS
{
    /// <summary>
    /// Hidden strings kept in encoded form in the code. They are not decoded here: each stands as
    /// a placeholder made from its encoded text ("#i07.qM_j@6cheRz").
    /// </summary>
    internal static class EncDec
    {
        internal static string decode(string encoded)
        {
            return "#" + encoded;
        }
    }
}
