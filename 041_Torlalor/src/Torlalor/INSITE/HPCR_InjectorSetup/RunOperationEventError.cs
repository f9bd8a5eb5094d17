/*
 * Tells whether a failed run operation failed while starting or while stopping.
 */
namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    public enum RunOperationEventError
    {
        StartOperationFailed,
        StopOperationFailed
    }
}
