using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>The expression and the actions around it that read or create a non-standard parameter.</summary>
    [ComVisible(true)]
    public interface INonStandardParameterInfo
    {
        int ParameterId { get; }

        List<List<int>> TISID { get; set; }

        bool SupportsUserAction(NonStandardEntityUserAction userAction);

        NonStandardEntityType GetEntityType(NonStandardEntityUserAction userAction);

        string Expression(NonStandardEntityUserAction userAction);

        string PreAction(NonStandardEntityUserAction userAction);

        string PostAction(NonStandardEntityUserAction userAction);
    }
}
