namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>
    /// The language ids InstallShield setups take (/L), by the upper-case language code that the
    /// INSITE installation stores.
    /// </summary>
    internal enum InstallShieldLanguageId
    {
        CS = 1029,
        DA = 1030,
        DE = 1031,
        EN = 1033,
        ES = 1034,
        FI = 1035,
        FR = 1036,
        HU = 1038,
        IT = 1040,
        JA = 1041,
        KO = 1042,
        NL = 1043,
        NO = 1044,
        PL = 1045,
        PT = 1046,
        RU = 1049,
        SV = 1053,
        TR = 1055,
        ZH = 2052
    }
}
