using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// The parameter ids of an array, in array order.
    /// </summary>
    internal class ArrayGroup : ParameterGroup
    {
        public ArrayGroup(IEnumerable<int> parameterIds)
            : base(0, parameterIds)
        {
        }
    }
}
