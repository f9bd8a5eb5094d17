/*
 * Gives each piece of text on the fuel injector control reset screen a numeric ID; every value is
 * explicit, so reordering members changes none.
 */
namespace Torlalor.INSITE.FuelInjectorControlReset
{
    internal enum FuelInjectorControlResetString
    {
        None = 0,
        Title = 153,
        Subtitle = 154,
        HelpButtonText = 3,
        ResetButtonText = 73,
        InstructionBoxTitle = 48,
        StatusAreaTitle = 55,
        ShowButtonText = 49,
        Instructions = 158,
        Popup = 155,
        Message1029 = 156,
        Message1030 = 157,
        Message1031 = 158,
        Message1042 = 159,
        OkButtonText = 134
    }
}
