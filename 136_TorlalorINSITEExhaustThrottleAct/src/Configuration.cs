namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    /// <summary>
    /// The tool's configuration as the server log names it: this machine, the program, its user
    /// and no site (the tool is not run from a site's server here). It sits in the test's own
    /// namespace, as a namespace of the same name (052's) is nearer than the imported ones.
    /// </summary>
    internal static class Configuration
    {
        public static string Server => System.Environment.MachineName;

        public static string ApplicationID => System.AppDomain.CurrentDomain.FriendlyName;

        public static string OperatorID => System.Environment.UserName;

        public static string SiteID => string.Empty;
    }
}
