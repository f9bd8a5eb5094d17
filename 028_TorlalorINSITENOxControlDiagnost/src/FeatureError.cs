/*
 * Gives the failure to read parameter data a fixed integer error code.
 */
namespace Torlalor.INSITE.NOxControlDiagnosticHistory
{
    public enum FeatureError
    {
        FailedToReadParameterData = 48000
    }
}
