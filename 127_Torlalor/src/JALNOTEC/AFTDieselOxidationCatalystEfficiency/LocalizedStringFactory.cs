namespace Torlalor.JALNOTEC.CNL.Localization
{
    /// <summary>
    /// Hands the AFT DOC efficiency feature, the one add-in that asks it, the provider of its texts
    /// (AFTDieselOxidationCatalystEfficiencyResources.resx beside it).
    /// </summary>
    internal static class LocalizedStringFactory
    {
        private const string ResourceBaseName = "Torlalor.JALNOTEC.AFTDieselOxidationCatalystEfficiency.AFTDieselOxidationCatalystEfficiencyResources";

        public static ILocalizedStringProvider GetLocalizedStringProvider()
        {
            return LocalizedStringProvider.FromResourceManager(ResourceBaseName, typeof(LocalizedStringFactory).Assembly);
        }
    }
}
