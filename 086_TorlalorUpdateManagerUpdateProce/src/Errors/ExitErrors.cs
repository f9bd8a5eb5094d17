namespace Torlalor.UpdateManager.Errors
{
    /// <summary>
    /// Errors that stop an installation before the installer runs (7000-7099). The numbers are the
    /// keys of their texts in UpdateErrorCodeStrings.
    /// </summary>
    public enum ExitErrors
    {
        /// <summary>The installer's digital signature is missing, invalid or not from a trusted publisher.</summary>
        SIGNATURE_VERIFICATION_FAIL = 7000
    }
}
