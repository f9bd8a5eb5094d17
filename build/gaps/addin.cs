// Temporary declarations (helper ADDIN) of types the add-in calls that no part holds; the lead
// replaces them with their owners' types at merge.

namespace Torlalor.INSITE.Kernel.DataServices
{
    using System.Collections.Generic;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;

    /// <summary>
    /// Temporary: the kernel's parameter value group (the values an operation or a group write
    /// takes, by parameter id), which 133 and 150 also create and no part defines.
    /// </summary>
    public class ParameterValueGroup : Dictionary<int, object>, IParameterValueGroup
    {
        public IParameterGroup ParameterGroups
        {
            get { return null; }
        }

        public int Id
        {
            get { return 0; }
        }
    }
}
