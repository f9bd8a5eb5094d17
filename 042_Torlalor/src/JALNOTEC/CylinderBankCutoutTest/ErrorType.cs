namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    /// <summary>
    /// The kind of message an error is shown as: its title.
    /// </summary>
    public enum ErrorType
    {
        InformationNotification,
        WarningExceptionErrorForAllTest
    }
}
