namespace Torlalor.UpdateManager
{
    /// <summary>
    /// The kind of an update. Metadata files give the type by number: FirstType..LastType are the
    /// numbers they may use.
    /// </summary>
    public enum UpdateType
    {
        DummyType = 0,
        FirstType = 1,
        FISType = 2,
        HelpType = 3,
        ManualType = 4,
        INSITERulesType = 5,
        MarketingNamesType = 6,
        FileUpdateType = 7,
        GroupType = 8,
        LastType = 9,
        InstallScriptUpdate = 20,
        InstallScriptFeaturePackUpdate,
        InstallScriptServicePackUpdate,
        MsiBasedUpdate,
        MsiBasedFeaturePackUpdate,
        MsiBasedServicePackUpdate,
        SelfUpdate,
        SelfUpdateOnCompletion,
        UpdateManager,
        ProductDataFile,
        InSiteSoftware,
        Lt,
        Fusion,
        Image,
        Image_R1VRTX,
        Image_151723,
        Image_151882,
        Image_152132,
        Brand,
        License,
        WindowDriver,
        Batch_File,
        MSP,
        MSI,
        Third_Party_EXE,
        Application_Specific
    }
}
