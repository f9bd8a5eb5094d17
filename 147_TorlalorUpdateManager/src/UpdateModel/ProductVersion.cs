namespace Torlalor.UpdateManager
{
    /// <summary>The version and sub version (service pack) of an installed product.</summary>
    public class ProductVersion
    {
        public ProductVersion()
        {
            Version = string.Empty;
            SubVersion = string.Empty;
        }

        public string Version { get; set; }

        public string SubVersion { get; set; }

        public override string ToString()
        {
            return Version;
        }
    }
}
