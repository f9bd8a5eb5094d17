/*
 * Declares the call that gives a presenter the model it listens to and drives.
 */
using Torlalor.JALNOTEC.FuelOrTimingSystemTableReset;

namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    public interface IFuelOrTimingSystemTableResetPresenter
    {
        void SetModel(IFuelOrTimingSystemTableResetModel model);
    }
}
