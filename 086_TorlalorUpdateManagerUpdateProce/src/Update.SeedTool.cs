namespace Torlalor.UpdateManager.UpdateModel
{
    public partial class Update
    {
        /// <summary>
        /// The Seed Tool (32-bit and 64-bit): its update waits until none of its applications runs.
        /// </summary>
        public static class SeedTool
        {
            /// <summary>
            /// The names, comma-separated, of the mutexes that the Seed Tool's applications hold
            /// while they run.
            /// </summary>
            public const string AppsRestricted = "SeedTool32,SeedTool64";
        }
    }
}
