namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypes
{
    /// <summary>
    /// Texts the common types show to the user.
    /// </summary>
    internal static class CommonResources
    {
        internal static string ECMServicesConfigurationFailed
        {
            get { return "The ECM services configuration could not be read from the registry."; }
        }

        internal static string ECMServicesConfigurationFailedMessage
        {
            get { return "ECM Services Configuration"; }
        }
    }
}
