using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.DataServices
{
    /// <summary>
    /// The values an operation or a group write takes, by parameter id.
    /// </summary>
    public class ParameterValueGroup : Dictionary<int, object>, IParameterValueGroup
    {
        /// <summary>The ids of the parameters whose values the group holds.</summary>
        public IParameterGroup ParameterGroups
        {
            get { return new ParameterGroup(Id, Keys); }
        }

        public int Id { get; set; }
    }
}
