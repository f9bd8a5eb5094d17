namespace Torlalor.INSITE.CNL.SpecialFeatures
{
    /// <summary>
    /// The texts of the special-feature layer's own messages.
    /// </summary>
    public static class ResourceSpecialFeatures
    {
        public static string CNLError_InitializationError
        {
            get { return "The special feature could not be initialized."; }
        }

        public static string CNLError_CleanupError
        {
            get { return "The special feature could not be closed down cleanly"; }
        }
    }
}
