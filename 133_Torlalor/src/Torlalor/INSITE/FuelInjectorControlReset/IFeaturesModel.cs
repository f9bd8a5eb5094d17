/*
 * Defines the model contract, which runs the operation, returns an int code and reports failures
 * through two events.
 */
using System;

namespace Torlalor.INSITE.FuelInjectorControlReset
{
    public interface IFeaturesModel
    {
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        int ExecuteOperation();
    }
}
