using System;

namespace Torlalor.UpdateManager
{
    /// <summary>
    /// The products an update or a definition applies to; a definition may name several.
    /// The names are the ones definition files use in their ProductName attribute.
    /// </summary>
    [Flags]
    public enum ProductTypes
    {
        None = 0,
        NONE = None,
        INSITE = 1,
        UpdateManager = 2,
        GenericProduct = 4,
        AMS = 8,
        All = INSITE | UpdateManager | GenericProduct | AMS
    }
}
