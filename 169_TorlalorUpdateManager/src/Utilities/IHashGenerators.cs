namespace Torlalor.UpdateManager.Utilities
{
    /// <summary>Computes the MD5 hash of a file as a hex string.</summary>
    public interface IMD5Generator
    {
        string GenerateMD5Hash(string fileName);
    }

    /// <summary>Computes the SHA-1 hash of a file as a hex string.</summary>
    public interface ISHA1Generator
    {
        string GenerateSHA1Hash(string fileName);
    }

    /// <summary>Computes the SHA-512 hash of a file as a hex string.</summary>
    public interface ISHA2Generator
    {
        string GenerateSHA2Hash(string fileName);
    }
}
