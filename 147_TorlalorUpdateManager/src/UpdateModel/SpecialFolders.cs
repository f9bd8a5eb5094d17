namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>The special folders a product's relative path may start from (EnvironmentVariable in product definitions).</summary>
    public enum SpecialFolders
    {
        None = 0,
        CommonApplicationData = 1,
        ApplicationData = 2,
        CommonProgramFiles = 3,
        ProgramFiles = 4,
        System = 5
    }
}
