using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>How an ECU data service shows one parameter: its label and its register range.</summary>
    [ComVisible(true)]
    public interface IParameterProperty
    {
        string Label { get; }

        string RegisterRange { get; }
    }
}
