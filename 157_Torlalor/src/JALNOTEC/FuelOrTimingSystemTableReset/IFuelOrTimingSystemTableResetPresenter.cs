namespace Torlalor.JALNOTEC.FuelOrTimingSystemTableReset
{
    /// <summary>
    /// Interface for the Fuel Or Timing System Table Reset Presenter
    /// </summary>
    public interface IFuelOrTimingSystemTableResetPresenter
    {
        /// <summary>
        /// Sets the model used by the presenter
        /// </summary>
        void SetModel(IFuelOrTimingSystemTableResetModel model);
    }
}
