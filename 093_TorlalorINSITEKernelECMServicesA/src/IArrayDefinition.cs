using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>One array of the metadata and the parameters it is made of.</summary>
    [ComVisible(true)]
    public interface IArrayDefinition
    {
        int Id { get; }

        int DetectType { get; }

        string Name { get; }

        IParameterGroup Parameters { get; }
    }
}
