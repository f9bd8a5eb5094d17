using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>A group of standard parameters, each read by its own id.</summary>
    [ComVisible(true)]
    public interface IStandardGroup : IParameterGroup
    {
    }
}
