namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>Values shared by the Torlalor products.</summary>
    internal static class TorlalorConstants
    {
        public const string EMPTY_STRING = "";
        /// <summary>The Windows language id of Japanese.</summary>
        public const string LCID_JAPANESE = "1041";
    }
}
