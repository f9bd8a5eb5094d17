namespace Torlalor.UpdateManager
{
    /// <summary>
    /// The outcome of installing an update. Positive values are the installer's own exit codes.
    /// </summary>
    public enum UpdateResult
    {
        Success = 0,
        NotRun = -1,
        NoStatus = -2,
        FaliedToLockProduct = -3,
        DigitalSignatureInvalid = -4,
        NONE = -5,
        RebootRequested = 3010
    }
}
