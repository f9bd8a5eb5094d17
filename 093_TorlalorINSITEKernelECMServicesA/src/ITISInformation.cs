using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>One TIS of the configuration and the parameters and operations it uses or controls.</summary>
    [ComVisible(true)]
    public interface ITISInformation
    {
        int Id { get; }

        string Name { get; }

        /// <summary>The TIS this one extends (0 for none).</summary>
        int ExtensionOf { get; }

        TISType TISType { get; }

        /// <summary>The parameter that enables the TIS.</summary>
        int EnableId { get; }

        /// <summary>The parameter that lets the user select the TIS.</summary>
        int UserSelectableId { get; }

        IEnumerable<int> UsedParameters { get; }

        IEnumerable<int> ControlledParameters { get; }

        IEnumerable<int> UsedOperations { get; }

        IEnumerable<int> ControlledOperations { get; }
    }
}
