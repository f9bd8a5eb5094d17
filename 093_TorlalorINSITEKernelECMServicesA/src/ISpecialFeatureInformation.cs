/*
 * Describes one special feature for COM clients through read-only identity, display and resource
 * values, plus GUIDs and assembly names for its page and logic.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    [ComVisible(true)]
    [Guid("86A6989B-8FA3-4FDF-9258-63C603FEA1E7")]
    public interface ISpecialFeatureInformation
    {
        int Id { get;}
        string DisplayName { get;}
        int ResourceId { get; }
        Guid PageGUID { get;}
        Guid LogicGUID { get;}
        string AssemblyName { get; }
        string ResourceAssemblyName { get;}        
    }
}
