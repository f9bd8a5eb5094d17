/*
 * Read-only, COM-visible description of one feature of a template printout. It holds the feature's
 * id and resource id, two GUIDs, a tool format file name, extra XML text, and the object, assembly
 * and resource assembly names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>One feature of a template printout.</summary>
    [ComVisible(true)]
    public interface IPrintableFeatureInformation
    {
        int Id { get; }

        int ResourceId { get; }

        Guid FeatureGUID { get; }

        Guid ObjectGUID { get; }

        string ToolFormatFileName { get; }

        string AdditionalXml { get; }

        int I18NRequired { get; }

        string ObjectName { get; }

        string AssemblyName { get; }

        string ResourceAssemblyName { get; }
    }
}
