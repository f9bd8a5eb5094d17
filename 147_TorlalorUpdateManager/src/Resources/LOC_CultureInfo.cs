namespace Torlalor.UpdateManager.Resources
{
    /// <summary>
    /// The culture the installation history dates are written in.
    /// The culture name is a hidden string; the invariant culture (empty name) stands for it,
    /// since a placeholder is no culture name and the dates could not be written.
    /// </summary>
    public static class LOC_CultureInfo
    {
        public static string h7g70E5Y1HApeY4AU9
        {
            get { return string.Empty; }
        }
    }
}
