using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45
{
    /// <summary>
    /// The values of several parameters, read or to be written, in one list.
    /// </summary>
    public interface IParameterValues : IList<IParameterValue>
    {
    }
}
