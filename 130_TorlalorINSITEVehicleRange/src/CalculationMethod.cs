/*
 * Lists the selectable calculation methods, with None (0) as the default value.
 */
namespace Torlalor.INSITE.VehicleRange
{
    public enum CalculationMethod
    {
        None = 0,
        Distance = 1,
        Fuel = 2,
        Time = 3,
        Total_Average = 4,
        Instantaneous_Average = 5
    }
}
