namespace Torlalor.JALNOTEC.AFTDieselOxidationCatalystEfficiency
{
    /// <summary>
    /// The colours of the page's status indicator; red tells that the ECM's data could not be read.
    /// </summary>
    public enum ControlPanelIndicatorType
    {
        Red
    }
}
