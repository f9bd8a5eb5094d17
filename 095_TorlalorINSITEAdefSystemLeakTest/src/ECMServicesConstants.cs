namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Names of the kernel's canonical streams.
    /// </summary>
    public static class ECMServicesConstants
    {
        /// <summary>
        /// The stream of the connected project: the values of its ECM, one a line.
        /// </summary>
        public const string StreamProject = "Project";
    }
}
